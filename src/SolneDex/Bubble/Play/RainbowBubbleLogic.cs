/*
 * Resolves a rainbow bubble shot through an LMMatchAction created with 2, publishing pre- and
 * post-match events around it. A match counts when m_matchList holds at least m_matchRequiredNum
 * entries. Without a match, a bubble still alive when the action completes kills itself. The death
 * callback is skipped for black-hole absorption; otherwise it grows the actor, destroys the bubble
 * when the tween ends, and spawns a burst particle and a hit sound.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
	public class RainbowBubbleLogic : BubbleLogicEntity
	{
		[SerializeField]
		private float match3Scale = 1.2f;

		[SerializeField]
		private float match3Duration = 0.2f;

		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.RainbowBubble;
			}
		}

		internal override void TriggerPlayerBubbleEffect(List<BubbleHitResult> results, BubbleLogicEntity hitBubble)
		{
			// True once any hit result reports damage; the loop stops at the first such result.
			bool isTargetDamged = false;
			for (int i = 0; i < results.Count; i++)
			{
				if (results[i].IsDamgedByHit)
				{
					isTargetDamged = true;
					break;
				}
			}
			LMMatchAction action = LMMatchAction.Create(this, 2);
			action.OnPreMatchEvent += delegate
			{
				// For example, 3 matched entries against a required 2 give hasMatch true, while 1
				// gives false.
				bool hasMatch = action.m_matchList.Count >= action.m_matchRequiredNum;
				this.m_playScene.Publish<OnPlayerBubblePreMatchEvent>(new OnPlayerBubblePreMatchEvent
				{
					bubble = this,
					hitResults = results,
					hasMatch = hasMatch,
					hasTargetDamaged = isTargetDamged,
					matchResult = action.m_matchList
				}, false, true);
			};
			action.onEventComplete += delegate
			{
				// Liveness is read through m_bubbleDef.m_bubbleLogic; a matched rainbow bubble is
				// not killed here.
				if (!action.HasMatch && this.m_bubbleDef.m_bubbleLogic.m_isAlive)
				{
					this.m_killable.kill(BubbleHitType.Any, 0.1f);
				}
				bool hasMatch = action.m_matchList.Count >= action.m_matchRequiredNum;
				this.m_playScene.Publish<OnPlayerBubblePostMatchEvent>(new OnPlayerBubblePostMatchEvent
				{
					bubble = this,
					hitResults = results,
					hasMatch = hasMatch,
					hasTargetDamaged = isTargetDamged,
					matchResult = action.m_matchList
				}, false, true);
				// The pooled results list is released after the post-match event, so nothing may
				// hold it afterwards.
				results.Clear();
				ListPool<BubbleHitResult>.Release(results);
			};
			this.m_playScene.levelModifyManager.PerformAction(action);
		}

		protected override void DoInit()
		{
			base.DoInit();
			if (this.InstanceNum == 1)
			{
				this.RegistDeathActionCallback(BubbleHitType.Any, new System.Action(this.onKilled));
			}
		}

		private void onKilled()
		{
			if (this.m_killable.killedReason == BubbleHitType.AbsorbByBlackHole)
			{
				return;
			}
			float scale = this.match3Scale;
			// Only x and y scale; DestroyBubble runs after the tween ends.
			this.m_bubbleActor.transform.DOScale(new Vector3(scale, scale, 1f), this.match3Duration).OnComplete(delegate
			{
				this.m_playScene.bubbleMananger.DestroyBubble(this, 0f);
			}).SetEase(Ease.OutCubic);
			ParticleEntity particleEntity = this.m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Bubble_Burst);
			particleEntity.Despawn(2f, 1f);
			particleEntity.transform.SetParent(this.m_playScene.levelTransform.particleRoot.transform, false);
			Vector3 position = base.transform.position;
			particleEntity.transform.position = new Vector3(position.x, position.y, position.z - 1f);
			SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Bubble_Hit, particleEntity.gameObject);
		}
	}
}
