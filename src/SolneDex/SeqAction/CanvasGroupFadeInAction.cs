/*
 * Fades a CanvasGroup from 0 to 1 with DOTween and marks the action complete when the tween ends.
 */
using UnityEngine;
using DG.Tweening;

namespace SolneDex.SeqAction
{
    /// Tween the alpha of a canvasGroup' group fader variable to 1 over a duration.
    public class CanvasGroupFadeInAction : BaseSequenceAction
    {
        public CanvasGroup m_canvasGroup;
        public float m_duration;

        protected override void OnUpdate(float dt)
        {
            base.OnUpdate(dt);
        }

        void AnimComplete()
        {
            m_isComplete = true;
        }

        protected override void OnStart()
        {
            m_canvasGroup.alpha = 0f;
            m_canvasGroup.DOFade(1f, m_duration).OnComplete(AnimComplete);
            base.OnStart();
        }

        /// <summary>
        /// Snaps alpha to 1 and kills any running tween, so a skip or timeout still leaves the
        /// group fully visible.
        /// </summary>
        protected override void OnComplete()
        {
            m_canvasGroup.alpha = 1f;
            m_canvasGroup.DOKill();
            base.OnComplete();
        }
    }
}
