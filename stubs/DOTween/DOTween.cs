// Stand-in for DG.Tweening.DOTween (DOTween): creates sequences and runs every live tween once per frame from
// the engine's tween step. A tween whose target was destroyed is killed silently; errors in callbacks are logged
// and the tween goes on (DOTween's safe mode).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> s_tweens = new List<Tween>();

#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Hook()
        {
            Engine.TweenStep += Step;
            Engine.ResetWorld += Clear;
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Register(Tween t)
        {
            s_tweens.Add(t);
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Engine.LogException(e); }
        }

        // Kills the playing tweens whose target is the given object.
        internal static int Kill(object target)
        {
            int count = 0;
            foreach (Tween t in s_tweens.ToArray())
            {
                if (!t.active || t.parent != null || !ReferenceEquals(t.target, target)) continue;
                count++;
                t.DoKill();
            }
            return count;
        }

        static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in s_tweens.ToArray())
            {
                if (!t.active || t.parent != null) continue;
                if (t.TargetDestroyed)
                {
                    t.DoKill();
                    continue;
                }
                try { t.Advance(deltaTime); }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    t.DoKill();
                }
            }
            s_tweens.RemoveAll(t => !t.active || t.parent != null);
        }

        static void Clear()
        {
            foreach (Tween t in s_tweens.ToArray()) t.DoKill();
            s_tweens.Clear();
        }
    }
}
