// Part of the DOTween stand-in (not DOTween API): how each kind of tweener captures its start, measures the
// distance it covers (for speed-based tweens) and sets its value at an eased fraction.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    internal abstract class TweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        internal abstract void Setup(TweenerCore<T1, T2, TPlugOptions> t);
        internal abstract float Distance(TweenerCore<T1, T2, TPlugOptions> t);
        internal abstract void Evaluate(TweenerCore<T1, T2, TPlugOptions> t, float e, int increments);
    }

    internal static class TweenPlugins
    {
        internal static readonly VectorPlugin Vector = new VectorPlugin();
        internal static readonly FloatPlugin Float = new FloatPlugin();
        internal static readonly ColorPlugin Color = new ColorPlugin();
        internal static readonly QuaternionPlugin Quaternion = new QuaternionPlugin();
        internal static readonly PathPlugin Path = new PathPlugin();
    }

    // Axis 1 or 2 (DOMoveX/Y) changes only that component and leaves the others as they are at each step.
    internal sealed class VectorPlugin : TweenPlugin<Vector3, Vector3, VectorOptions>
    {
        internal override void Setup(TweenerCore<Vector3, Vector3, VectorOptions> t)
        {
            t.startValue = t.getter();
            Vector3 change = t.endValue - t.startValue;
            if (t.plugOptions.axis == 1) change = new Vector3(change.x, 0f, 0f);
            if (t.plugOptions.axis == 2) change = new Vector3(0f, change.y, 0f);
            t.changeValue = change;
        }

        internal override float Distance(TweenerCore<Vector3, Vector3, VectorOptions> t)
        {
            return t.changeValue.magnitude;
        }

        internal override void Evaluate(TweenerCore<Vector3, Vector3, VectorOptions> t, float e, int increments)
        {
            Vector3 v = t.startValue + t.changeValue * (e + increments);
            if (t.plugOptions.axis != 0)
            {
                Vector3 current = t.getter();
                if (t.plugOptions.axis == 1) current.x = v.x;
                else current.y = v.y;
                v = current;
            }
            t.setter(v);
        }
    }

    internal sealed class FloatPlugin : TweenPlugin<float, float, FloatOptions>
    {
        internal override void Setup(TweenerCore<float, float, FloatOptions> t)
        {
            t.startValue = t.getter();
            t.changeValue = t.endValue - t.startValue;
        }

        internal override float Distance(TweenerCore<float, float, FloatOptions> t)
        {
            return Math.Abs(t.changeValue);
        }

        internal override void Evaluate(TweenerCore<float, float, FloatOptions> t, float e, int increments)
        {
            t.setter(t.startValue + t.changeValue * (e + increments));
        }
    }

    // The only Color tween here is DOFade: only the alpha changes; the colour channels stay as they are at each step.
    internal sealed class ColorPlugin : TweenPlugin<Color, Color, ColorOptions>
    {
        internal override void Setup(TweenerCore<Color, Color, ColorOptions> t)
        {
            t.startValue = t.getter();
            t.changeValue = t.endValue - t.startValue;
        }

        internal override float Distance(TweenerCore<Color, Color, ColorOptions> t)
        {
            return Math.Abs(t.changeValue.a);
        }

        internal override void Evaluate(TweenerCore<Color, Color, ColorOptions> t, float e, int increments)
        {
            Color current = t.getter();
            current.a = t.startValue.a + t.changeValue.a * (e + increments);
            t.setter(current);
        }
    }

    // End value in Euler angles; RotateMode.Fast turns each axis the short way (at most 180 degrees).
    internal sealed class QuaternionPlugin : TweenPlugin<UnityEngine.Quaternion, Vector3, QuaternionOptions>
    {
        internal override void Setup(TweenerCore<UnityEngine.Quaternion, Vector3, QuaternionOptions> t)
        {
            t.startValue = t.getter().eulerAngles;
            Vector3 change = t.endValue - t.startValue;
            for (int i = 0; i < 3; i++)
            {
                float d = change[i] % 360f;
                if (d > 180f) d -= 360f;
                else if (d < -180f) d += 360f;
                change[i] = d;
            }
            t.changeValue = change;
        }

        internal override float Distance(TweenerCore<UnityEngine.Quaternion, Vector3, QuaternionOptions> t)
        {
            return t.changeValue.magnitude;
        }

        internal override void Evaluate(TweenerCore<UnityEngine.Quaternion, Vector3, QuaternionOptions> t, float e, int increments)
        {
            t.setter(UnityEngine.Quaternion.Euler(t.startValue + t.changeValue * (e + increments)));
        }
    }

    // The path starts at the target's position when the tween starts and runs at constant speed along its length.
    internal sealed class PathPlugin : TweenPlugin<Vector3, Path, PathOptions>
    {
        internal override void Setup(TweenerCore<Vector3, Path, PathOptions> t)
        {
            t.endValue.Build(t.getter());
        }

        internal override float Distance(TweenerCore<Vector3, Path, PathOptions> t)
        {
            return t.endValue.length;
        }

        internal override void Evaluate(TweenerCore<Vector3, Path, PathOptions> t, float e, int increments)
        {
            Path p = t.endValue;
            t.setter(p.GetPoint(e) + (p.GetPoint(1f) - p.GetPoint(0f)) * increments);
        }
    }
}
