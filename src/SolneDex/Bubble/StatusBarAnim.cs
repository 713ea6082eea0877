using System;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// A part of the status bar that slides in and out. It owns the flag bits of its directionMask,
    /// and reports through onCompleted (its direction, whether it ended hidden) when a slide ends.
    /// </summary>
    public abstract class StatusBarAnim : MonoBehaviour
    {
        public Action<int, bool> onCompleted;

        protected bool _isHid;
        protected string curAnimType;

        public virtual int directionMask
        {
            get { return 0; }
        }

        public abstract void init();

        public abstract bool isPlaying();

        public abstract void play(StatusBarAnimType.Type type);

        public abstract void play(int feature, bool isShow);

        protected abstract void updateAnim();

        public bool isOwn(int feature)
        {
            return (feature & directionMask) != 0;
        }

        void Update()
        {
            updateAnim();
        }
    }
}
