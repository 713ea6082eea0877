/*
 * Abstract base for the bubble shooter, holding touch, drag and aim state that subclasses write
 * through protected setters and other code reads. Subclasses supply the bounds and the shoot
 * animation.
 */
using UnityEngine;
using SolneDex.Bubble;

namespace SolneDex.Bubble.Play
{
    public abstract class BaseBubbleTurret : BaseGameService
    {

        protected GamePlayScene _playScene;

        public Vector2 m_touchPos { get; protected set;}

        public float m_touchAngle { get; protected set; }

        public bool m_isValidDrag { get; protected set; }

        public float m_shooterAngle { get; protected set; }

        /// <summary>
        /// The aim direction starts pointing straight up until a subclass changes it.
        /// </summary>
        protected Vector2 _shooterDir = Vector2.up;

        public Vector2 m_shooterDir { 
            get {
                return _shooterDir;
            }
        }

        public bool m_isDraging { get; protected set; }

        public bool m_isTouchDown { get; protected set; }

        protected bool _isTouchSwapArea1 = false;

        protected bool _isTouchSwapArea2 = false;

        public abstract Bounds GetLocalBounds();

        public abstract Bounds GetWorldBounds();

        public abstract void PlayShootAnim();
    
    }

}
