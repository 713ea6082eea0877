/*
 * Handles the fire bubble both as a shot and on the grid. After the shot's player-bubble effects
 * are triggered it calls kill with 0.1f. Ending a shot requests level scroll updates and kills the
 * bubble if it is still alive. On death, unless absorbed by a black hole, the bubble grows its
 * actor, places a burst particle at its position and destroys itself when the tween completes.
 * Shots use a FireBubbleShootable, and CanKillTarget refuses only ghost bubbles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
	public class FireBubbleLogic : BubbleLogicEntity
	{
		/// <summary>
		/// Target scale and duration in seconds of the grow tween played on death.
		/// </summary>
		[SerializeField]
		private float match3Scale = 1.2f;

		[SerializeField]
		private float match3Duration = 0.2f;

		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.FireBubble;
			}
		}

		internal override void TriggerPlayerBubbleEffect(List<BubbleHitResult> results, BubbleLogicEntity hitBubble)
		{
			base.TriggerPlayerBubbleEffect(results, hitBubble);
			this.m_killable.kill(BubbleHitType.Any, 0.1f);
		}

		protected override void DoInit()
		{
			base.DoInit();
			if (this.InstanceNum == 1)
			{
				this.RegistDeathActionCallback(BubbleHitType.Any, new Action(this.OnKilled));
			}
		}

		private void OnKilled()
		{
			// Black-hole absorption skips the grow-and-destroy path here.
			if (this.m_killable.killedReason == BubbleHitType.AbsorbByBlackHole)
			{
				return;
			}
			float scale = this.match3Scale;
			// z stays 1, so only x and y grow; with the defaults the actor reaches 1.2 over 0.2 s.
			// DestroyBubble runs in OnComplete, after the tween ends.
			this.m_bubbleActor.transform.DOScale(new Vector3(scale, scale, 1f), this.match3Duration).OnComplete(delegate
			{
				this.m_playScene.bubbleMananger.DestroyBubble(this, 0f);
			}).SetEase(Ease.OutCubic);
			ParticleEntity particleEntity = this.m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Bubble_Burst);
			particleEntity.Despawn(2f, 1f);
			particleEntity.transform.SetParent(this.m_playScene.levelTransform.particleRoot.transform, false);
			Vector3 position = base.transform.position;
			particleEntity.transform.position = new Vector3(position.x, position.y, position.z - 1f);
		}

		protected override BubbleShootable CreateShootable()
		{
			return this.m_playScene.prefabFactory.SpawnEntity<BubbleShootable>(EntityType.Type.FireBubbleShootable);
		}

		public bool CanKillTarget(BubbleLogicEntity bubbleLogic)
		{
			if (bubbleLogic.m_bubbleType == BubbleType.Type.GhostBubble)
			{
				return false;
			}
			return true;
		}

		protected override void PlaySoundShoot()
		{
			SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Fire_Shoot, base.gameObject);
		}

		public override void OnEndShoot()
		{
			base.OnEndShoot();
			this.m_playScene.levelModifyManager.RequestUpdateLevelScroll(0.8f);
			this.m_playScene.levelModifyManager.RequestUpdateLevelScroll(1f);
			if (this.m_isAlive)
			{
				this.m_killable.kill(BubbleHitType.Any, 0f);
			}
		}
	}
}
