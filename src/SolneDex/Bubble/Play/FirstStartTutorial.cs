/*
 * Shows a first-start finger hint and dismisses it on the first mouse press or touch. ShowTutorial
 * poses the finger mid-clip, fades the canvas group in, and starts the clip half a second later.
 * Update then watches for input while the group is interactable, and fades out before calling
 * StopTutorial.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Play
{
    public class FirstStartTutorial : BaseTutorial
    {
        [SerializeField]
        private Image _fingerImage;
        [SerializeField]
        private Animation _fingerAnimation;
        [SerializeField]
        private CanvasGroup _canvasGroup;

        public override TutorialType Type
        {
            get { return TutorialType.FirstStart; }
        }

        public override void ShowTutorial()
        {
            base.ShowTutorial();

            PlayFingerAnim();
        }

        private void PlayFingerAnim()
        {
            var animationState = _fingerAnimation["MoveFinger"];
            animationState.speed = 0.5f;
            animationState.normalizedTime = 0.5f;
            // Poses the finger at the default clip's midpoint for the half-second wait before
            // Play.
            _fingerAnimation.clip.SampleAnimation(_fingerAnimation.gameObject, _fingerAnimation.clip.length / 2);

            _canvasGroup.alpha = 0;
            // Set before the fade finishes, so a press during the fade-in already dismisses the
            // hint.
            _canvasGroup.interactable = true;
            _canvasGroup.DOFade(1, 0.3f);

            StartCoroutine(DelayFingerAnim());
        }

        IEnumerator DelayFingerAnim()
        {
            yield return new WaitForSeconds(0.5f);
            _fingerAnimation.Play();
        }

        private void Update()
        {
            if (!_canvasGroup.interactable)
            {
                return;
            }

            if (Input.GetMouseButton(0) || Input.touchCount > 0)
            {
                OnPointerClick();
            }
        }

        private void OnPointerClick()
        {
            // Cleared first so Update stops calling this on later frames while the fade-out runs.
            _canvasGroup.interactable = false;
            _canvasGroup.DOFade(0, 0.3f).OnComplete(() => { StopTutorial(); });
        }
    }
}
