/*
 * Floating score display that stays up while points keep arriving: PlayAnim starts the animation
 * and a countdown of fadeOutDelay seconds, each AddScore restarts that countdown, and when it runs
 * out OnTimeOut notifies subscribers and despawns.
 */
using UnityEngine;
using SolneDex.Bubble;
using System.Collections;
using System;
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    public class GadagetScoreEntity : BubbleScoreEntityBase
    {

        [SerializeField] float targetAlpha, fadeOutDelay;
        [SerializeField] Animator animator;//EndAnim
        bool IsTimeOut;


		public override EntityType.Type entityType{ get{ return EntityType.Type.GadagetScore; } }

        public event Action OnTimeoutEvent;
        public void OnAnimOver()
        {//AnimOverEvent
            
        }
        public void OnTimeOut()
        {//Animation TimeOut
            // Set before notifying, so AddScore calls made after timeout are refused.
            IsTimeOut = true;
            if (OnTimeoutEvent != null)
            {
                OnTimeoutEvent();
            }
            // Handlers are cleared so a pooled reuse never calls an earlier owner.
            OnTimeoutEvent = null;
            Despawn();
        }

        public void PlayAnim()
        {
            animator.Play("Main", 0, 0);
            UpdateTimer();
        }

        public void OnGadageExit()
        {
            // Reparenting to the scene's object root, keeping world position, detaches the display
            // from the leaving owner before it ends.
            transform.SetParent(GamePlayScene.Instance.objectRoot.transform, true);
            StopCoroutine(Timer());
            OnTimeOut();
        }

        public void AddScore(int score)
        {
            if (IsTimeOut)
            {
                Debug.LogError("AddScore, Timeout");
                return;
            }
            Score += score;
            UpdateTimer();
        }

        private void UpdateTimer()
        {
            // The countdown restarts rather than grows: with fadeOutDelay 1.5 and a hit 1.0
            // seconds in, the display ends 2.5 seconds after the start.
            TimerLeft = fadeOutDelay;
            if (!TimerIsRunning)
                StartCoroutine(Timer());
        }
        bool TimerIsRunning;
        float TimerLeft;
        IEnumerator Timer()
        {
            TimerIsRunning = true;
            while (TimerLeft > 0.0f)
            {
                yield return null;

                TimerLeft -= Time.deltaTime;
            }
            OnTimeOut();
        }

        public override void Reset()
        {
            base.Reset();
            IsTimeOut = false;
            TimerIsRunning = false;
            animator.enabled = true;
        }
    }

}
