/*
 * Displays a score that counts toward its target instead of jumping. SetScore stores the target
 * and, when animated, plays the Animation. It then either starts the counting coroutine or, if one
 * is already running, only raises its speed; isPlaying keeps a single coroutine alive.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class UIScore : MonoBehaviour
    {
        [SerializeField]
        TextMeshProUGUI scoreText;
        [SerializeField]
        Animation _animation;

        int _score;
        int _curDisplayScore;
        int _curSpeed;

        bool isPlaying;

        public int Score { get { return _score; } }

        public void SetScore(int score, bool anim = true)
        {
            _score = score;
            if (anim)
            {
                _animation.Play();
                PlayScoreAnim();
            }
            else
            {
                _curDisplayScore = _score;
                scoreText.text = _curDisplayScore.ToString();
            }
        }

        void Start()
        {
            isPlaying = false;
            SetScore(0, false);
        }

        void PlayScoreAnim()
        {
            UpdateSpeed();
            if (isPlaying)
            {
                return;
            }
            isPlaying = true;
            StartCoroutine(ShowScoreAnim());
        }

        void UpdateSpeed()
        {
            int diff = _score - _curDisplayScore;
            int speed = Mathf.Abs(diff);
            // Units per second: the full gap, but at least 100, so a gap of 250 counts in about
            // one second.
            speed = Mathf.Max(speed, 100);

            if (isPlaying)
            {
                // A running count only speeds up, so a later small change never slows a large one
                // in progress.
                if (speed > _curSpeed)
                {
                    _curSpeed = speed;
                }
            }
            else
            {
                _curSpeed = speed;
            }
        }

        IEnumerator ShowScoreAnim()
        {
            isPlaying = true;
            while (_curDisplayScore != _score)
            {
                // Counting holds still while the game is paused.
                while (Time.timeScale == 0)
                {
                    yield return null;
                }
                int diff = _score - _curDisplayScore;
                int step = (int)(_curSpeed * Time.deltaTime * Mathf.Sign(diff));

                // Also snaps when the step truncates to zero: 100 per second over a 0.005 s frame
                // gives 0.5, cast to 0, so the display jumps straight to the target.
                if (Mathf.Abs(diff) <= Mathf.Abs(step) || step == 0)
                {
                    step = diff;
                }

                _curDisplayScore += step;
                scoreText.text = _curDisplayScore.ToString();
                yield return null;
            }
            isPlaying = false;
            yield break;
        }
    }

}
