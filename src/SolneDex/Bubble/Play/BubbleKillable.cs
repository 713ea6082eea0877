/*
 * Tracks damage, dying and death for one bubble logic entity and raises events along the way.
 * takeDamage lets the entity adjust or veto the damage, then lowers health itself or leaves that
 * to an onDamageEvent subscriber. At zero health it marks the bubble as dying and schedules the
 * entity's death timer; TriggerDead later marks it dead. DoInit must run first to bind the entity
 * and clear earlier state and subscribers.
 */
using UnityEngine;
using SolneDex.Bubble.Play;

namespace SolneDex.Bubble.Play
{
    public class BubbleKillable : MonoBehaviour
    {
        /// <summary>
        /// takeDamage ignores the bool that this delegate returns.
        /// </summary>
        public delegate bool OnDamageFunc(BubbleLogicEntity bubble, BubbleHitType type, int damageNum);
        public event OnDamageFunc onDamageEvent;

        public event System.Action onDyingEvent;

        public event System.Action onDeadEvent;

        public event System.Action OnHealthChangedEvent;

        public bool IsInvincible { set; get; }

        public bool isDying
        {
            get
            {
                return _isDying;
            }
        }

        public bool isDead
        {
            get
            {
                return _isDead;
            }
        }

        public BubbleHitType killedReason
        {
            get
            {
                return _killedReason;
            }
        }

        private bool _isDying;

        private bool _isDead;

        private BubbleHitType _killedReason;

        private BubbleLogicEntity logicDef;

        internal void DoInit(BubbleLogicEntity logic)
        {
            logicDef = logic;
            _isDead = false;
            _isDying = false;
            onDamageEvent = null;
            onDeadEvent = null;
            onDyingEvent = null;
            OnHealthChangedEvent = null;
            _killedReason = BubbleHitType.None;
        }

        /// <summary>
        /// Deals damage equal to current health, so health reaches zero unless the entity's hooks
        /// reduce or cancel the damage.
        /// </summary>
        public void kill(BubbleHitType reason, float delay = 0)
        {
            takeDamage(null, reason, delay, logicDef.m_health);
        }

        internal void TriggerDead()
        {
            // onDeadEvent fires at most once per DoInit.
            if (_isDead) return;
            _isDead = true;
            if (onDeadEvent != null)
            {
                onDeadEvent();
            }
        }

        public bool takeDamage(BubbleLogicEntity fromObject, BubbleHitType reason, float delayToDie = 0, int damageNum = 1)
        {
            // Bubbles that are already dying or dead take no further damage and report no change.
            if (_isDying || _isDead) return false;
            logicDef.OnPreTakeDamaged(fromObject, reason, damageNum);  // May change IsInvincible;
            if (IsInvincible) return false;

            int prevHealth = logicDef.m_health;
            damageNum = logicDef.OnTakeDamaged(fromObject, reason, damageNum);
            // OnTakeDamaged may set the damage to zero yet still change health itself; the return
            // value then reports that change.
            if (damageNum == 0)
            {
                return (prevHealth != logicDef.m_health);
            }

            // A subscriber replaces the default subtraction and must lower m_health itself.
            if (onDamageEvent != null)
            {
                onDamageEvent(fromObject, reason, damageNum);
            }
            else
            {
                logicDef.m_health -= damageNum;
            }
            // Stops health going negative: health 1 hit for 3 ends at 0, not -2.
            logicDef.m_health = Mathf.Max(logicDef.m_health, 0);
            if (OnHealthChangedEvent != null)
            {
                OnHealthChangedEvent();
            }

            if (logicDef.m_health == 0)
            {
                _killedReason = reason;
                _isDying = true;
                if (onDyingEvent != null)
                {
                    onDyingEvent();
                }
             
                // Death arrives after delayToDie through the scene's timer manager, not right
                // away.
                logicDef.m_playScene.bubbleTimerManager.AddTimer(logicDef.m_deathTimerInfo, delayToDie, 0);
            }

            // True only when health actually changed during this call.
            return (prevHealth != logicDef.m_health);
        }


    }
}
