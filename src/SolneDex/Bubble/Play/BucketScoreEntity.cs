/*
 * Shows a bucket's score as text that stays up while scoring goes on and fades out after a quiet
 * spell. PlayAnim raises the text once, and each later call replays a scale animation, cancels a
 * running fade and restarts the countdown. One coroutine counts curCountDown down each frame, then
 * calls FadeOut, whose completion raises OnScoreDespawnEvent, resets the entity and despawns it.
 * Reset clears tweenIn, tweenFadeOut, isInCountDown and all event handlers.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace SolneDex.Bubble.Play
{   
    public class BucketScoreEntity : BubbleScoreEntityBase
    {
        /// <summary>
        /// Reset removes every handler, so a listener added before a Reset is dropped.
        /// </summary>
        public event Action OnScoreDespawnEvent;

        [SerializeField]
        float despawnDelay = 2;
        /// <summary>
        /// duration for fading out
        /// </summary> 
        [SerializeField]
        float fadeOutDuration;

        [SerializeField]
        float delay;
        /// <summary>
        /// Target alpha is 0 for clearing
        /// </summary>
        [SerializeField]
        float fadeOutTargetAlpha;

        [SerializeField]
        float yDelta;
        [SerializeField]
        float moveInDuration;
        [SerializeField]
        float scaleDuration;
        private Tweener tweenIn;
        private Tweener tweenFadeOut;
        [SerializeField]
        Animation scaleAnimation;
        private float curCountDown;
        private bool isInCountDown;

        public override EntityType.Type entityType{
        	get
        	{
        		return EntityType.Type.BucketScore;
        	}
        }

        public override void Reset()
        {
            base.Reset();
            tweenIn = null;
            tweenFadeOut = null;
            isInCountDown = false;
            OnScoreDespawnEvent = null;
        }

        public void FadeOut()
        {
            if (tweenFadeOut != null)
            {
                tweenFadeOut = null;
            }
            // The event fires before Reset because Reset clears its handlers.
            tweenFadeOut = DOVirtual.Float(1, fadeOutTargetAlpha, fadeOutDuration, (value) =>
            {
            	var color = textMesh.color;
            	textMesh.color = new Color(color.r, color.g, color.b, value);
            }).OnComplete(()=>{
                if (OnScoreDespawnEvent != null)
                {
                    OnScoreDespawnEvent();
                }
                Reset();
                Despawn();
            });
        }

        public bool IsInFadeOut()
        {
            return tweenFadeOut != null;
        }

        public void ResetCountDown()
        {
            SetCountDown(despawnDelay);
        }

        /// <summary>
        /// A running coroutine reads the new curCountDown, so only one coroutine ever counts. A
        /// pending fade is killed, so the fade waits for the countdown again.
        /// </summary>
        public void SetCountDown(float countdown)
        {
            curCountDown = countdown;
            if (tweenFadeOut != null)
            {
                tweenFadeOut.Kill();
                tweenFadeOut = null;
            }
            if (!isInCountDown)
            {
                StartCoroutine(CountDownToDespawn());
            }
        }

        IEnumerator CountDownToDespawn()
        {
            isInCountDown = true;
            // Counts in frame time, so a countdown of 2 at 60 frames per second runs about 120
            // frames before the fade starts.
            while (curCountDown > 0)
            {
                curCountDown -= Time.deltaTime;
                yield return null;
            }
            FadeOut();
            isInCountDown = false;            
        }

        void PlayScale()
        {
            scaleAnimation.Play();
        }

        public void PlayAnim()
        {
            // While the move-in is still playing, the call returns before ResetCountDown.
            if (tweenIn == null) 
            {
                // The move target is the absolute local y yDelta. tweenIn stays set, so this
                // branch runs once per Reset.
                tweenIn = textMesh.transform.DOLocalMoveY(yDelta, moveInDuration).OnComplete(()=>{
                    PlayScale();
                });
            }
            else
            {
                if (tweenIn.IsPlaying())
                {
                    return;
                }
                if (tweenFadeOut != null && tweenFadeOut.IsPlaying())
                {
                    // Rewinding sends the fade back to its start, which puts the alpha back at 1
                    // before the fade is killed.
                    tweenFadeOut.Rewind(true);
                    tweenFadeOut.Kill();
                    tweenFadeOut = null;
                }
                PlayScale();
            }
            ResetCountDown();
        }
    }
}
