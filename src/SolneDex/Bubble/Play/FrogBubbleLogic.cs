/*
 * Runs a frog bubble that cycles through states and spawns regular bubbles next to itself via
 * SpawnRandomNewBubble. Each TriggerNextState call advances the state, refreshes the skin and
 * plays a cloud effect, returning true when the cycle wraps. The frog registers with the bubble
 * tracker while it is visible and unregisters when it becomes invisible. The frog is carried in a
 * linked list through m_frogListNode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
	public partial class FrogBubbleLogic : BubbleLogicEntity
	{
		public LinkedListNode<FrogBubbleLogic> m_frogListNode;

		private FrogBubbleLogic.State _curState;

		public FrogBubbleLogic.State curState
		{
			get
			{
				return this._curState;
			}
		}

		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.BubbleGenerator;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			// One node per frog object, created once in Awake and kept for the object's lifetime.
			this.m_frogListNode = new LinkedListNode<FrogBubbleLogic>(this);
		}

		protected override void DoInit()
		{
			base.DoInit();
			// Each DoInit restarts the cycle; the lava, burn-skill and ice-skill death callbacks
			// are added only when InstanceNum is 1.
			this._curState = FrogBubbleLogic.State.Start;
			if (this.InstanceNum == 1)
			{
				this.RegistDeathActionCallback(BubbleHitType.HitByLava, new Action(this.OnKilledByLava));
				this.RegistDeathActionCallback(BubbleHitType.KillByBurnSkill, new Action(this.OnKilledByBurnSkill));
				this.RegistDeathActionCallback(BubbleHitType.KillByIceSkill, new Action(this.OnKilledByIceSkill));
			}
		}

		protected override void OnVisiblityBecameVisible()
		{
			base.OnVisiblityBecameVisible();
			FrogBubbleRender frogBubbleRender = this.m_bubbleActor as FrogBubbleRender;
			frogBubbleRender.UpdateNewSkin();
			this.m_playScene.bubbleTracker.AddFrogBubble(this);
		}

		protected override void OnVisibilityBecameInvisible()
		{
			base.OnVisibilityBecameInvisible();
			this.m_playScene.bubbleTracker.RemoveFrogBubble(this);
		}

		/// <summary>
		/// Puts a bubble of a random colour in a free cell beside the frog, picked at random; with
		/// no free cell, nothing spawns.
		/// </summary>
		internal void SpawnRandomNewBubble()
		{
			List<HexPoint> cells = ListPool<HexPoint>.Get();
			foreach (HexPoint direction in HexPoint.Directions)
			{
				HexPoint point = this.m_bubbleDef.hexPoint + direction;
				if (this.m_playScene.bubbleMananger.IsFreeCell(point))
				{
					cells.Add(point);
				}
			}
			if (cells.Count > 0)
			{
				HexPoint cell = cells[UnityEngine.Random.Range(0, cells.Count)];
				BubbleLogicEntity bubble = this.m_playScene.gameLevel.SpawnBubble(BubbleType.Type.RegularBubble, this.m_playScene.randomBubbleManager.getRandomColor(), cell);
				bubble.OnSpawnReason(BubbleSpawnReason.BubbleGenerator);
			}
			cells.Clear();
			ListPool<HexPoint>.Release(cells);
		}

		public bool TriggerNextState()
		{
			bool result = false;
			// Start and Blue are both 0, so from Start the sequence is 1 (Green), 2 (Purple), then
			// 3 (End). End resets the state to Start and returns true, so every third call reports
			// a completed cycle.
			this._curState = this._curState + 1;
			if (this._curState == FrogBubbleLogic.State.End)
			{
				this._curState = FrogBubbleLogic.State.Start;
				result = true;
			}
			FrogBubbleRender frogBubbleRender = this.m_bubbleActor as FrogBubbleRender;
			frogBubbleRender.UpdateNewSkin();
			frogBubbleRender.PlayParticleCloudExplode();
			return result;
		}

		public enum State
		{
			Start,
			Blue = 0,
			Green,
			Purple,
			End
		}
	}
}
