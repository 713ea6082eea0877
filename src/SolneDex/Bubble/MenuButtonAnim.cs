/*
 * Moves one progress value between 0 and 1 each frame and maps it onto the icon's turn and the
 * circle's scale. Init resets it, setReverse picks direction and speed, and play starts it from
 * wherever progress stands.
 */
using System;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The menu button's open animation: the icon turns and the pop circle grows over duration
    /// (at speed 1); played reversed it closes. OnCompleted is raised when it ends.
    /// </summary>
    public class MenuButtonAnim : MonoBehaviour
    {
        public Transform icon;
        public Transform popCircle;
        public float duration = 0.5f;
        public float angle = -90f;

        public event Action OnCompleted;

        private float _progress;
        private bool _reverse;
        private float _speed = 1f;
        private bool _running;

        public void Init()
        {
            _progress = 0f;
            _running = false;
            apply();
        }

        public bool isAnimRunning()
        {
            return _running;
        }

        public void setReverse(bool reverse, float speed)
        {
            _reverse = reverse;
            _speed = speed;
        }

        public void play()
        {
            _running = true;
        }

        void Update()
        {
            if (!_running)
                return;
            // With speed 1, duration 0.5 and frames of 0.1 s, progress moves 0.2 per frame, so a
            // full run takes five frames.
            _progress += (_reverse ? -1f : 1f) * _speed * Time.deltaTime / duration;
            // The end is tested before clamping, so an overshoot past 0 or 1 still ends the run; a
            // reverse play from 0 ends on its first frame.
            bool ended = _reverse ? _progress <= 0f : _progress >= 1f;
            _progress = Mathf.Clamp01(_progress);
            apply();
            if (ended)
            {
                _running = false;
                if (OnCompleted != null)
                    OnCompleted();
            }
        }

        void apply()
        {
            if (icon != null)
                icon.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle * _progress));
            if (popCircle != null)
                popCircle.localScale = Vector3.one * _progress;
        }
    }
}
