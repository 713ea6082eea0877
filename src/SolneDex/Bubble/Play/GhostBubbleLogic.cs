/*
 * Runs a ghost bubble that ignores hanging and watches level bubble removals. On each removal
 * event it checks the tracker's stockBubbleCount; at exactly 1 it unsubscribes, clears its
 * invincibility and kills itself. Its death callback plays a burst and a balloon effect and grows
 * the actor. When the tween ends, it reports to the game-play target and destroys the bubble.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace SolneDex.Bubble.Play
{
	public class GhostBubbleLogic : BubbleLogicEntity
	{
		[SerializeField]
		private float match3Scale = 1.2f;

		[SerializeField]
		private float match3Duration = 0.2f;

		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.GhostBubble;
			}
		}

		protected override void DoInit()
		{
			base.DoInit();
			this.m_playScene.gameLevel.onRemoveBubbleEvent += this.OnBubbleRemoved;
			if (this.InstanceNum == 1)
			{
				this.RegistDeathActionCallback(BubbleHitType.Any, new Action(this.OnKill));
			}
		}

		private void OnBubbleRemoved(BubbleItem bubble)
		{
			if (this.m_playScene.bubbleTracker.stockBubbleCount == 1)
			{
				// Unsubscribing first keeps later removals from triggering another kill.
				this.m_playScene.gameLevel.onRemoveBubbleEvent -= this.OnBubbleRemoved;
				this.OnSave();
			}
		}

		/// <summary>
		/// Overridden empty, so the base hang behaviour never runs for ghosts.
		/// </summary>
		public override void Hang()
		{
		}

		private void OnKill()
		{
			ParticleEntity particleEntity = this.m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Bubble_Burst);
			particleEntity.Despawn(2f, 1f);
			particleEntity.transform.SetParent(this.m_playScene.levelTransform.particleRoot.transform, false);
			Vector3 position = base.transform.position;
			particleEntity.transform.position = new Vector3(position.x, position.y, position.z - 1f);
			this.m_bubbleActor.transform.DOScale(this.match3Scale, this.match3Duration).OnComplete(delegate
			{
				// OnDropToTarget is reported before the bubble is destroyed, once the grow tween
				// completes.
				this.m_playScene.gameMode.m_gamePlayTarget.OnDropToTarget();
				this.m_playScene.bubbleMananger.DestroyBubble(this, 0f);
			}).SetEase(Ease.OutCubic);
			BalloonVisualEffect balloonVisualEffect = this.m_playScene.prefabFactory.SpawnEntity<BalloonVisualEffect>(EntityType.Type.VisualEffect_Balloon);
			balloonVisualEffect.m_spawnPosition = base.transform.position;
			balloonVisualEffect.m_parent = this.m_playScene.objectRoot.transform;
			balloonVisualEffect.TriggerEffect();
		}

		private void OnSave()
		{
			this.m_killable.IsInvincible = false;
			this.m_killable.kill(BubbleHitType.Any, 0.1f);
		}
	}
}
