// Stand-in for DG.Tweening.Core.TweenerCore<T1, T2, TPlugOptions> (DOTween): a tweener reading and writing a
// value of type T1 through a getter and setter, with an end value of type T2 and plugin options.
using System;
using DG.Tweening.Plugins;

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal readonly Func<T1> getter;
        internal readonly Action<T1> setter;
        internal T2 startValue;
        internal T2 endValue;
        internal T2 changeValue;
        internal TPlugOptions plugOptions;
        readonly TweenPlugin<T1, T2, TPlugOptions> m_plugin;

        internal TweenerCore(object target, Func<T1> getter, Action<T1> setter, T2 endValue, float duration,
            TPlugOptions options, TweenPlugin<T1, T2, TPlugOptions> plugin)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            plugOptions = options;
            m_plugin = plugin;
        }

        internal override void Startup()
        {
            m_plugin.Setup(this);
            if (!isSpeedBased || parent != null) return;
            float distance = m_plugin.Distance(this);
            duration = distance <= 0f ? 0f : duration > 0f ? distance / duration : float.PositiveInfinity;
        }

        internal override void Evaluate(float e, int increments)
        {
            m_plugin.Evaluate(this, e, increments);
        }
    }
}
