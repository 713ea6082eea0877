// Stand-in for DG.Tweening.TweenExtensions (DOTween): controlling a tween after it was created. Calls on a
// killed tween (or on a tween inside a sequence, which only its sequence controls) do nothing.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Complete(this Tween t)
        {
            if (t != null && t.parent == null) t.DoComplete();
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.playing;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.parent != null) return;
            if (complete) t.DoComplete();
            t.DoKill();
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t != null && t.parent == null) t.DoRewind(includeDelay);
        }

        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTweenCompletion(t);
        }
    }
}
