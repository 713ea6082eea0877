// Stand-in for DG.Tweening.DOVirtual (DOTween): a tween of a plain float that hands each value to a callback.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float value = from;
            var t = new TweenerCore<float, float, FloatOptions>(null, () => value, x => value = x, to, duration,
                new FloatOptions(), TweenPlugins.Float);
            t.onUpdate = () => onVirtualUpdate(value);
            return t;
        }
    }
}
