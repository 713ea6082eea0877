/*
 * Explodes a small bomb bubble. DoAbility plays an explosion particle and sound, hides the actor
 * and runs an LMExplosionAction through the level modify manager, destroying the bubble once that
 * action completes. DoAbility runs from the death callback registered for BubbleHitType.Any and on
 * entering hang. A player bubble attaching while health is above zero kills the bomb by touch.
 */
using System;
using UnityEngine;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
	public class ExplosiveSmallBubbleLogic : BubbleLogicEntity
	{
		[SerializeField]
		private LayerMask m_targetMask;

		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.SmallBombBubble;
			}
		}

		protected override void DoInit()
		{
			base.DoInit();
			if (this.InstanceNum == 1)
			{
				this.RegistDeathActionCallback(BubbleHitType.Any, new Action(this.DoAbility));
			}
		}

		public override void OnPlayerBubbleAttached(BubbleLogicEntity bubble)
		{
			base.OnPlayerBubbleAttached(bubble);
			// Health at zero or below skips the touch kill.
			if (this.m_health <= 0)
			{
				return;
			}
			this.m_killable.kill(BubbleHitType.HitByTouch, 0f);
		}

		protected override void Hang_OnEnter()
		{
			this.DoAbility();
		}

		private void DoAbility()
		{
			ParticleEntity particleEntity = this.m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Cherry_Explode);
			particleEntity.transform.SetParent(this.m_playScene.levelTransform.particleRoot.transform, false);
			Vector3 localPosition = base.transform.localPosition;
			// The particle sits 2 units lower on z than the bubble, in the same local space.
			particleEntity.transform.localPosition = new Vector3(localPosition.x, localPosition.y, localPosition.z - 2f);
			particleEntity.Despawn(2f, 0f);
			SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Explosion, particleEntity.gameObject);
			// The actor is hidden at once, but the bubble is destroyed only in onEventComplete,
			// after the explosion action finishes.
			this.m_bubbleActor.gameObject.SetActive(false);
			LMExplosionAction lmexplosionAction = LMExplosionAction.Create(this, 1);
			lmexplosionAction.m_layerMask = (int)this.m_targetMask;
			lmexplosionAction.onEventComplete += delegate
			{
				this.m_playScene.bubbleMananger.DestroyBubble(this, 0f);
			};
			this.m_playScene.levelModifyManager.PerformAction(lmexplosionAction);
		}

		public override void OnSpawnReason(BubbleSpawnReason reasonType)
		{
			base.OnSpawnReason(reasonType);
			// Invisible bubbles skip the cloud effect; only generator and magic-bottle spawns play
			// it.
			if (this.m_visibility == Visibility.Invisible)
			{
				return;
			}
			switch (reasonType)
			{
			case BubbleSpawnReason.BubbleGenerator:
			case BubbleSpawnReason.MagicBottle:
			{
				ExplosiveSmallBubbleRender explosiveSmallBubbleRender = this.m_bubbleActor as ExplosiveSmallBubbleRender;
				explosiveSmallBubbleRender.PlayParticleCloudExplode();
				break;
			}
			}
		}
	}
}
