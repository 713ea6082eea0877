/*
 * Awards the player three extra bubbles when this bubble is killed by any hit: an award effect
 * flies from the bubble to the shooter's first slot with a count of 3, the bubble is destroyed and
 * a sound plays. It kills itself by touch when a player bubble attaches while Attr is 0 and health
 * remains, and on a visible spawn from a bubble generator or magic bottle it plays a cloud burst.
 */
using UnityEngine;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
    public class Award3BubbleLogic : TroubledBaseBubbleLogic
    {
        public override BubbleType.Type m_bubbleType
        {
            get { return BubbleType.Type.Award3Bubble; }
        }

        protected override void DoInit()
        {
            base.DoInit();
            if (InstanceNum != 1)
            {
                return;
            }
            RegistDeathActionCallback(BubbleHitType.Any, Award);
        }


        public override void OnPlayerBubbleAttached(BubbleLogicEntity bubble)
        {
            base.OnPlayerBubbleAttached(bubble);

            // Only Attr 0 with health above zero reacts; any other case keeps just the base
            // handling.
            if (Attr != 0)
            {
                return;
            }
            if (m_health <= 0)
            {
                return;
            }

            m_killable.kill(BubbleHitType.HitByTouch);
        }

        private void Award()
        {
            var eff = SingletonMonoBehavior<BubbleEntityFactory>.Instance.SpawnEntity<AwardBubbleVisualEffect>(EntityType.Type.VisualEffect_Award);
            eff.transform.SetParent(m_playScene.levelTransform.effectRoot.transform, false);
            // The effect root sits at the local origin; its flight is set by the spawn and
            // destination positions below.
            eff.transform.localPosition = Vector3.zero;
            eff.m_spawnPosition = m_bubbleActor.transform.position;
            eff.m_destinationPosition = m_playScene.bubbleShooter.GetFirstSlotPosition();
            eff.m_awardCount = 3;
            eff.TriggerEffect();
            // The bubble is destroyed right after the effect starts, and the effect keeps its own
            // copy of the start position.
            m_playScene.bubbleMananger.DestroyBubble(this, 0);

            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Extra_Bubble_Hit, this.gameObject);
        }

        public override void OnSpawnReason(BubbleSpawnReason reasonType)
        {
            base.OnSpawnReason(reasonType);
            // An invisible bubble shows no burst, whatever spawned it.
            if (m_visibility == Visibility.Invisible)
            {
                return;
            }
            switch (reasonType)
            {
                case BubbleSpawnReason.BubbleGenerator:
                case BubbleSpawnReason.MagicBottle:
                    var award3BubbleRender = m_bubbleActor as Award3BubbleRender;
                    award3BubbleRender.PlayParticleCloudExplode();
                    break;
            }
        }
    }
}
