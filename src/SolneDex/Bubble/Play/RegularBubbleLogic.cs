/*
 * Runs the logic of a plain bubble. When the player's bubble hits, it queues a three-bubble match
 * action with the level modify manager and publishes events before and after the match. When the
 * match completes, the bubble kills itself if any hit result reported damage, or shows a ring
 * particle if it is still alive and visible. Its death handler adds score, scales the render up,
 * spawns a burst particle and sound, and destroys the bubble when the tween finishes. Spawns from
 * a generator or magic bottle play a cloud explosion on the render.
 */
using DG.Tweening;
using SolneDex.Bubble.Audio;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play {
	public class RegularBubbleLogic : TroubledBaseBubbleLogic {

		#region serializable args
		/// <summary>
		/// Target scale and duration in seconds of the tween in OnKilled. With the defaults the
		/// bubble grows to 1.2 over 0.2 s before DestroyBubble runs.
		/// </summary>
		[SerializeField]
		private float m_match3Scale = 1.2f;
		[SerializeField]
		private float m_match3Duration = 0.2f;
		#endregion

		public override BubbleType.Type m_bubbleType { get { return BubbleType.Type.RegularBubble; } }

		/// <summary>
		/// Checks the hit results once, before the match runs, so both callbacks below see the same
		/// flag. For example, with three results where only the second is damaged, the loop stops
		/// at index 1 with the flag true.
		/// </summary>
		internal override void TriggerPlayerBubbleEffect(List<BubbleHitResult> results, BubbleLogicEntity hitBubble) {
			bool isTargetDamged = false;
			for (int i = 0; i < results.Count; i++) {
				var result = results[i];
				if (result.IsDamgedByHit) {
					isTargetDamged = true;
					break;
				}
			}

			// Three matching bubbles are required. hasMatch compares the found list with that
			// count, so two found gives false and three or more gives true.
			var match = LMMatchAction.Create(this, 3);
			match.OnPreMatchEvent += () => {
				var hasMatch = match.m_matchList.Count >= match.m_matchRequiredNum;
				var onPrematchEvent = new OnPlayerBubblePreMatchEvent() { 
					bubble = this, 
					hitResults = results, 
					hasMatch = hasMatch,
					hasTargetDamaged = isTargetDamged,
					matchResult = match.m_matchList
				};
				m_playScene.Publish(onPrematchEvent);
			};
			match.onEventComplete += () => {
				// isAlive is read again after kill, so the ring is only spawned if the bubble
				// survived that call.
				var isAlive = m_isAlive;

				if (isTargetDamged) {
					if (isAlive) {
						m_killable.kill(BubbleHitType.HitByTouch, 0.1f);
						isAlive = m_isAlive;
					}
				}

				if (isAlive) {
					if (m_visibility == Visibility.Visible) {
						var ring = m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Bubble_Ring);
						ring.transform.SetParent(m_playScene.levelTransform.particleRoot.transform, false);
						var pos = transform.localPosition;
						// The ring is offset 2 units on z from the bubble's local position.
						ring.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - 2);
						ring.Despawn(2, 0);
					}
				}

				var hasMatch = match.m_matchList.Count >= match.m_matchRequiredNum;
				var onPostMatchEvent = new OnPlayerBubblePostMatchEvent() {
					bubble = this,
					hitResults = results,
					hasMatch = hasMatch,
					hasTargetDamaged = isTargetDamged,
					matchResult = match.m_matchList
				};
				m_playScene.Publish(onPostMatchEvent);

				// The pooled results list is cleared and returned here, after the post-match
				// event. Any subscriber that keeps hitResults past publication will see an empty
				// or reused list.
				results.Clear();
				ListPool<BubbleHitResult>.Release(results);
			};

			m_playScene.levelModifyManager.PerformAction(match);
		}

		protected override void DoInit() {
			base.DoInit();
			if (InstanceNum == 1)
			{
				// OnKilled handles BubbleHitType.Any. Lava, burn-skill and ice-skill kills get
				// their own handlers.
				RegistDeathActionCallback(BubbleHitType.Any, OnKilled);
				RegistDeathActionCallback(BubbleHitType.HitByLava, OnKilledByLava);
				RegistDeathActionCallback(BubbleHitType.KillByBurnSkill, OnKilledByBurnSkill);
				RegistDeathActionCallback(BubbleHitType.KillByIceSkill, OnKilledByIceSkill);
			}
		}

		private void OnKilled() {
			// Absorption by a black hole skips all of it: score, tween, particle, sound and
			// OnMatch.
			if (m_killable.killedReason == BubbleHitType.AbsorbByBlackHole) {
				return;
			}

			GameUtil.AddScoreFromReason(m_bubbleActor);
			m_bubbleActor.transform.DOScale(m_match3Scale, m_match3Duration)
				.OnComplete(() => {
					// Destruction waits for the scale tween to complete, so the grow animation is
					// seen before the bubble is removed.
					m_playScene.bubbleMananger.DestroyBubble(this);
				}).SetEase(Ease.OutCubic);

			var particle = m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Bubble_Burst);
			particle.Despawn(2, 1);
			particle.transform.SetParent(m_playScene.levelTransform.particleRoot.transform, false);
			var pos = transform.position;
			// The burst uses the world position, offset 1 unit on z.
			particle.transform.position = new Vector3(pos.x, pos.y, pos.z - 1);
			SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Bubble_Hit, particle.gameObject);

			OnMatch();
		}

		public override bool OnDragToBlackHole(BubbleRender blackHole) {
			return true;
		}

		public override void OnSpawnReason(BubbleSpawnReason reasonType) {
			base.OnSpawnReason(reasonType);
			// Invisible bubbles play no spawn effect.
			if (m_visibility == Visibility.Invisible) {
				return;
			}

			switch (reasonType)
			{
				case BubbleSpawnReason.BubbleGenerator:
				case BubbleSpawnReason.MagicBottle:
				{
					// Only generator and magic-bottle spawns play the cloud explosion. Other
					// reasons do nothing beyond the base handling.
					var regular= m_bubbleActor as RegularBubbleRender;
					regular.PlayParticleCloudExplode();
					break;
				}
				default:
				{
					break;
				}
			}
		
		}
	}
}
