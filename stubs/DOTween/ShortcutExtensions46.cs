// Stand-in for DG.Tweening.ShortcutExtensions46 (DOTween's UI module): tweens started straight from CanvasGroup.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new TweenerCore<float, float, FloatOptions>(target, () => target.alpha, x => target.alpha = x,
                endValue, duration, new FloatOptions(), TweenPlugins.Float);
        }
    }
}
