// Part of the DOTween stand-in (not DOTween API): Robert Penner's easing equations for the Ease values.
using System;

namespace DG.Tweening
{
    internal static class EaseFunctions
    {
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            double x = t;
            switch (ease)
            {
                case Ease.InSine: return (float)(1.0 - Math.Cos(x * Math.PI / 2.0));
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2.0);
                case Ease.InOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * x) - 1.0));
                case Ease.OutQuad: return (float)(-x * (x - 2.0));
                case Ease.OutCubic: return (float)((x - 1.0) * (x - 1.0) * (x - 1.0) + 1.0);
                case Ease.OutQuart: return (float)(1.0 - (x - 1.0) * (x - 1.0) * (x - 1.0) * (x - 1.0));
                // Every other Ease, such as InQuad or OutBack, runs linear here, unlike in
                // DOTween.
                default: return t;
            }
        }
    }
}
