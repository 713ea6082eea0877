// Stand-in for DG.Tweening.Tween (DOTween): the timeline every tweener and sequence shares (delay, loops, ease,
// completion, kill). Time after the delay runs from 0 to duration * loops.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal bool isSpeedBased;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal Sequence parent;

        internal bool active = true;
        internal bool playing = true;
        internal bool startupDone;
        internal bool complete;
        internal float delayElapsed;
        internal float elapsed;

        internal Tween()
        {
            DOTween.Register(this);
        }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal virtual bool TargetDestroyed { get { return target is UnityEngine.Object o && o == null; } }

        // Captures start values (and, for speed-based tweens, turns the speed into a duration).
        internal abstract void Startup();

        // Shows the tween at loopTime (0..duration) of loop number loop.
        internal abstract void Apply(float loopTime, int loop);

        internal virtual void OnKilled() { }

        internal void Advance(float dt)
        {
            if (!active || !playing) return;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            Goto(elapsed + dt);
        }

        // Moves to the given time after the delay, applies the values and fires OnComplete once on reaching the end;
        // a tween outside a sequence is then killed (DOTween's autoKill).
        internal void Goto(float time)
        {
            if (!active) return;
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            float full = FullDuration;
            bool atEnd = time >= full;
            elapsed = Math.Max(0f, Math.Min(time, full));
            int loop = 0;
            float loopTime = duration;
            if (atEnd)
            {
                loop = Math.Max(loops, 1) - 1;
            }
            else if (duration > 0f)
            {
                loop = (int)(elapsed / duration);
                loopTime = loop == 0 ? elapsed : elapsed - loop * duration;
            }
            Apply(loopTime, loop);
            if (!active) return;
            if (!atEnd)
            {
                complete = false;
                return;
            }
            if (complete) return;
            complete = true;
            if (parent == null) playing = false;
            DOTween.Fire(onComplete);
            if (parent == null) DoKill();
        }

        internal void DoComplete()
        {
            if (!active || loops < 0) return;
            delayElapsed = delay;
            Goto(FullDuration);
        }

        internal void DoRewind(bool includeDelay)
        {
            if (!active) return;
            playing = false;
            if (includeDelay) delayElapsed = 0f;
            if (startupDone && FullDuration > 0f) Goto(0f);
            complete = false;
        }

        internal void DoKill()
        {
            if (!active) return;
            active = false;
            playing = false;
            OnKilled();
        }
    }
}
