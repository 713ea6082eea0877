/*
 * A brick bubble that registers lava, burn and ice death handlers and, just before damage of one
 * of those three types, turns off its killable's invincibility so that damage can land. Damage of
 * any other type leaves IsInvincible unchanged.
 */
using UnityEngine;
using DG.Tweening;

namespace SolneDex.Bubble.Play
{
    public class BrickBubbleLogic : BubbleLogicEntity
    {
        public override BubbleType.Type m_bubbleType
        {
            get { return BubbleType.Type.BrickBubble; }
        }

        protected override void DoInit()
        {
            base.DoInit();
            if (InstanceNum != 1)
            {
                return;
            }
            RegistDeathActionCallback(BubbleHitType.HitByLava, OnKilledByLava);
            RegistDeathActionCallback(BubbleHitType.KillByBurnSkill, OnKilledByBurnSkill);
            RegistDeathActionCallback(BubbleHitType.KillByIceSkill, OnKilledByIceSkill);
        }

        /// <summary>
        /// Lava, burn and ice get through the brick's invincibility.
        /// </summary>
        public override void OnPreTakeDamaged(BubbleLogicEntity fromBubble, BubbleHitType type, int numDamaged)
        {
            // Invincibility is not switched back on here, so it stays off after the first such
            // hit.
            if (type == BubbleHitType.HitByLava || type == BubbleHitType.KillByBurnSkill || type == BubbleHitType.KillByIceSkill)
                m_killable.IsInvincible = false;
        }
    }
}
