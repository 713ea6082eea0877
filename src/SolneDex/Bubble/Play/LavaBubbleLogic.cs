/*
 * Makes a lava bubble shot resolve through an LMLavaAction. TriggerPlayerBubbleEffect snaps the
 * actor to the attach point and publishes pre- and post-match events around the action. If the
 * bubble is still alive when the action completes, it is killed, and the pooled hit-results list
 * is then released. OnDragToBlackHole returns false for this bubble.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
	public class LavaBubbleLogic : BubbleLogicEntity
	{
		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.LavaBubble;
			}
		}

		protected override void DoInit()
		{
			base.DoInit();
		}

		internal override void TriggerPlayerBubbleEffect(List<BubbleHitResult> results, BubbleLogicEntity hitBubble)
		{
			// True if any hit result reports damage; the flag is passed to both events.
			bool isTargetDamged = false;
			for (int i = 0; i < results.Count; i++)
			{
				if (results[i].IsDamgedByHit)
				{
					isTargetDamged = true;
					break;
				}
			}
			// The attach point is converted into the actor parent's local space, so the actor sits
			// where the shot landed.
			Vector2 localAttachPosition = this.m_bubbleActor.transform.parent.InverseTransformPoint(this.m_playerBubbleAttachedPosition);
			this.m_bubbleActor.transform.localPosition = localAttachPosition;
			LMLavaAction action = LMLavaAction.Create(this, hitBubble, 3);
			action.OnPreMatchEvent += delegate
			{
				bool hasMatch = action.matchList.Count >= 1;
				this.m_playScene.Publish<OnPlayerBubblePreMatchEvent>(new OnPlayerBubblePreMatchEvent
				{
					bubble = this,
					hitResults = results,
					hasMatch = hasMatch,
					hasTargetDamaged = isTargetDamged,
					matchResult = action.matchList
				}, false, true);
			};
			action.onEventComplete += delegate
			{
				if (this.m_isAlive)
				{
					// Only a still-alive bubble is killed; the post-match event below is published
					// either way.
					if (action.matchList.Count > 0)
					{
						this.m_killable.kill(BubbleHitType.Any, 0.5f);
					}
					else
					{
						this.m_killable.kill(BubbleHitType.Any, 0.1f);
					}
				}
				bool hasMatch = action.matchList.Count >= 1;
				this.m_playScene.Publish<OnPlayerBubblePostMatchEvent>(new OnPlayerBubblePostMatchEvent
				{
					bubble = this,
					hitResults = results,
					hasMatch = hasMatch,
					hasTargetDamaged = isTargetDamged,
					matchResult = action.matchList
				}, false, true);
				// The results list is released only here, after the post-match event, so nothing
				// may use it once the action completes.
				results.Clear();
				ListPool<BubbleHitResult>.Release(results);
			};
			this.m_playScene.levelModifyManager.PerformAction(action);
		}

		public override bool OnDragToBlackHole(BubbleRender blackHole)
		{
			return false;
		}
	}
}
