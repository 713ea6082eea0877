using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A place on the shooter that holds one ammo bubble. A bubble filled in moves to the slot
    /// (m_incomingBubble while on its way, the slot busy) and is held in m_bubble once there. A
    /// bubble handed on to the target slot is m_dropingBubble until it arrives.
    /// </summary>
    public abstract class BaseAmmoSlot : MonoBehaviour
    {
        public BubbleLogicEntity m_bubble;
        public BubbleLogicEntity m_dropingBubble;
        public BubbleLogicEntity m_incomingBubble;

        [SerializeField]
        private BaseAmmoSlot _targetBubbleSlot;
        public BaseAmmoSlot m_targetBubbleSlot { get { return _targetBubbleSlot; } }

        /// <summary>
        /// Set when a fill was asked for while the slot was busy; the shooter refills once it is
        /// free.
        /// </summary>
        public bool m_requestFillBubble;
        public float m_moveDuration = 1f;
        public event Action<BaseAmmoSlot> m_eventOnHasBubble;

        public abstract BubbleSlotName order { get; }

        public virtual bool IsBusy
        {
            get { return m_incomingBubble != null; }
        }

        public Vector3 m_position
        {
            get { return transform.position; }
        }

        public BubbleLogicEntity ConsumeAmmo()
        {
            var bubble = m_bubble;
            m_bubble = null;
            return bubble;
        }

        /// <summary>
        /// Moves the bubble into the slot in speed seconds (m_moveDuration when negative, at once
        /// when 0).
        /// </summary>
        public virtual void FillSlot(BubbleLogicEntity ammo, float speed = -1f)
        {
            if (ammo == null)
                return;
            float duration = speed < 0f ? m_moveDuration : speed;
            m_incomingBubble = ammo;
            ammo.transform.SetParent(transform, true);
            ammo.transform.DOKill();
            if (duration <= 0f)
            {
                OnBubbleArrived(ammo);
                return;
            }
            ammo.transform.DOLocalMove(Vector3.zero, duration).OnComplete(() => OnBubbleArrived(ammo));
        }

        public virtual void FillTargetSlot(BubbleLogicEntity bubble = null, float speed = -1f)
        {
            if (bubble == null)
                bubble = ConsumeAmmo();
            m_targetBubbleSlot.FillSlot(bubble, speed);
        }

        private void OnBubbleArrived(BubbleLogicEntity ammo)
        {
            if (m_incomingBubble != ammo)
                return;
            ammo.transform.localPosition = Vector3.zero;
            m_incomingBubble = null;
            m_bubble = ammo;
            if (m_eventOnHasBubble != null)
                m_eventOnHasBubble(this);
        }

        /// <summary>
        /// A bubble of another slot is on its way here.
        /// </summary>
        public void OnStartDropBubble(BubbleLogicEntity bubble)
        {
            m_incomingBubble = bubble;
        }

        /// <summary>
        /// The dropping bubble reached the target slot: the target takes it.
        /// </summary>
        protected void OnDropComplete()
        {
            var bubble = m_dropingBubble;
            m_dropingBubble = null;
            m_targetBubbleSlot.m_incomingBubble = null;
            m_targetBubbleSlot.FillSlot(bubble, 0f);
        }

        protected virtual void Update()
        {
            if (m_requestFillBubble && !IsBusy)
            {
                m_requestFillBubble = false;
                GamePlayScene.Instance.bubbleShooter.FillSlots();
            }
        }
    }
}
