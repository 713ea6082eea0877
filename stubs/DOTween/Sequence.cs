// Stand-in for DG.Tweening.Sequence (DOTween): tweens placed on a timeline and played as one tween; the
// sequence's ease (Linear by default) maps its own time, and a nested tween starts when the timeline reaches it.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> m_items = new List<KeyValuePair<float, Tween>>();
        internal float lastInsertTime;
        float m_position;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal bool CanAdd(Tween t)
        {
            return active && !startupDone && t != null && t != this && t.active && !t.startupDone && t.parent == null;
        }

        internal void Place(float atPosition, Tween t)
        {
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            t.isSpeedBased = false;
            lastInsertTime = atPosition;
            float at = atPosition + t.delay;
            t.delay = 0f;
            t.delayElapsed = 0f;
            m_items.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void AddInterval(float interval)
        {
            lastInsertTime = duration;
            duration += interval;
        }

        // A sequence dies with the target of any tween in it, so its callbacks never reach a scene that is gone.
        internal override bool TargetDestroyed { get { return m_items.Exists(item => item.Value.TargetDestroyed); } }

        internal override void Startup() { }

        internal override void Apply(float loopTime, int loop)
        {
            float position = loopTime >= duration ? duration : duration > 0f ? EaseFunctions.Evaluate(easeType, loopTime / duration) * duration : 0f;
            Move(position);
            m_position = position;
            if (active) DOTween.Fire(onUpdate);
        }

        // Brings every nested tween that the timeline has reached to its local time, in order of insertion (no
        // sequence here loops or is rewound, so the timeline only moves forwards). Tweens not reached yet keep their
        // start values uncaptured.
        void Move(float to)
        {
            for (int n = 0; n < m_items.Count && active; n++)
            {
                KeyValuePair<float, Tween> item = m_items[n];
                Tween t = item.Value;
                if (!t.active || t.TargetDestroyed) continue;
                if (item.Key > to || (item.Key + t.FullDuration <= m_position && t.complete)) continue;
                t.Goto(Math.Max(0f, Math.Min(to - item.Key, t.FullDuration)));
            }
        }

        internal override void OnKilled()
        {
            foreach (KeyValuePair<float, Tween> item in m_items) item.Value.DoKill();
        }
    }
}
