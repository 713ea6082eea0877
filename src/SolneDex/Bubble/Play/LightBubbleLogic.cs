/*
 * Drives a light bubble that, when it has no Attr bits, fires a lightning effect and an
 * LMLightAction. A player bubble attaching kills it by touch, and entering hang runs DoAbility
 * directly. The death callback also runs DoAbility, and the bubble is destroyed when the light
 * action completes. With nonzero Attr, attaching does nothing here and hang falls back to the base
 * behaviour.
 */
using System;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
	public class LightBubbleLogic : TroubledBaseBubbleLogic
	{
		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.LightBubble;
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
			// Nonzero Attr, or health at zero or below, skips the touch kill.
			if (this.Attr != 0u)
			{
				return;
			}
			if (this.m_health <= 0)
			{
				return;
			}
			this.m_killable.kill(BubbleHitType.HitByTouch, 0f);
		}

		protected override void Hang_OnEnter()
		{
			if (this.Attr != 0u)
			{
				base.Hang_OnEnter();
				return;
			}
			this.DoAbility();
		}

		private void DoAbility()
		{
			LightningVisualEffect lightningVisualEffect = this.m_playScene.prefabFactory.SpawnEntity<LightningVisualEffect>(EntityType.Type.VisualEffect_Lightning);
			lightningVisualEffect.transform.SetParent(this.m_playScene.levelTransform.effectRoot.transform, false);
			lightningVisualEffect.transform.localPosition = Vector3.zero;
			lightningVisualEffect.m_originatorObject = base.gameObject;
			lightningVisualEffect.TriggerEffect();
			// The actor hides immediately; DestroyBubble waits for the action's onEventComplete.
			this.m_bubbleActor.gameObject.SetActive(false);
			LMLightAction lmlightAction = LMLightAction.Create(this);
			lmlightAction.onEventComplete += delegate
			{
				this.m_playScene.bubbleMananger.DestroyBubble(this, 0f);
			};
			this.m_playScene.levelModifyManager.PerformAction(lmlightAction);
		}

		public override void OnSpawnReason(BubbleSpawnReason reasonType)
		{
			base.OnSpawnReason(reasonType);
			// The cloud effect plays only for visible bubbles spawned by a generator or a magic
			// bottle.
			if (this.m_visibility == Visibility.Invisible)
			{
				return;
			}
			switch (reasonType)
			{
			case BubbleSpawnReason.BubbleGenerator:
			case BubbleSpawnReason.MagicBottle:
			{
				LightBubbleRender lightBubbleRender = this.m_bubbleActor as LightBubbleRender;
				lightBubbleRender.PlayParticleCloudExplode();
				break;
			}
			}
		}
	}
}
