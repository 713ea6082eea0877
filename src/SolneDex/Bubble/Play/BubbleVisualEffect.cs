/*
 * Base class for one-shot effects. Subclasses override TriggerEffect to play and call OnComplete
 * to raise OnCompleteEvent. Reset returns the state to None and drops subscribers.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public abstract class BubbleVisualEffect : EntityBase
    {
        public enum State
        {
            None,
            Playing,
        }

        public event System.Action OnCompleteEvent;

        public virtual State CurState{ get; protected set; }

        public override void Reset()
        {
            base.Reset();
            CurState = State.None;
            OnCompleteEvent = null;
        }

        public bool IsPlaying
        {
            get
            {
                return CurState == State.Playing;
            }
        }

        /// <summary>
        /// Raises completion without changing CurState.
        /// </summary>
        protected virtual void OnComplete()
        {
            if (OnCompleteEvent != null)
            {
                OnCompleteEvent();
            }
        }

        public virtual void TriggerEffect()
        {
        }
    }
}
