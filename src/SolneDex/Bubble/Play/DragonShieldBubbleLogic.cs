/*
 * Drives a grid shield bubble that a dragon can settle on. While a dragon is attached, the shield
 * holds a random used colour and plays a colourful animation. A player bubble of another colour
 * only re-rolls that colour, while a matching or rainbow bubble breaks the shield through
 * DoKillByBubble. Breaking (DoAbility) sends the dragon on, removes the finder search point added
 * on attach, and spawns a point force at the shield. Several handlers do nothing while
 * _dragonLogic is null.
 */
using UnityEngine;
using System.Collections.Generic;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
	public class DragonShieldBubbleLogic : AnimalBaseBubbleLogic
	{
		private DragonLogic _dragonLogic;
		/// <summary>
		/// Id of the last player bubble seen by OnHitByPlayerBubble; OnPlayerBubbleAttached skips a
		/// bubble with the same id, so one shot is not handled twice.
		/// </summary>
		private int _lastHitPlayerBubbleId;

		internal DragonLogic m_dragonLogic
		{
			get
			{
				return this._dragonLogic;
			}
		}

		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.DragonShieldBubble;
			}
		}

		protected override void DoInit()
		{
			base.DoInit();
			this.m_bubbleColor = BubbleColor.Color.None;
			this._dragonLogic = null;
			this._lastHitPlayerBubbleId = 0;
		}

		/// <summary>
		/// Picks uniformly among the first usedColorCount used colours other than the current one:
		/// used [A, B, C] with current B gives [A, C], and Random.Range(0, 2) picks index 0 or 1.
		/// Returns None if nothing is left, and the finally block returns the pooled list on both
		/// paths.
		/// </summary>
		private BubbleColor.Color GetRandomColor()
		{
			List<BubbleColor.Color> list = ListPool<BubbleColor.Color>.Get();
			BubbleColor.Color[] usedColorOrder = this.m_playScene.randomBubbleManager.usedColorOrder;
			int usedColorCount = this.m_playScene.randomBubbleManager.usedColorCount;
			for (int i = 0; i < usedColorCount; i++)
			{
				BubbleColor.Color color = usedColorOrder[i];
				if (color != this.m_bubbleColor)
				{
					list.Add(color);
				}
			}
			try
			{
				if (list.Count == 0)
				{
					return BubbleColor.Color.None;
				}
				return list[Random.Range(0, list.Count)];
			}
			finally
			{
				list.Clear();
				ListPool<BubbleColor.Color>.Release(list);
			}
		}

		private void RandomColor()
		{
			BubbleColor.Color randomColor = this.GetRandomColor();
			if (randomColor == BubbleColor.Color.None)
			{
				Debug.LogError("error");
				return;
			}
			this.m_bubbleColor = randomColor;
			if (this.m_bubbleActor != null)
			{
				DragonShieldBubbleRender dragonShieldBubbleRender = this.m_bubbleActor as DragonShieldBubbleRender;
				dragonShieldBubbleRender.ChangeColor(randomColor);
			}
		}

		/// <summary>
		/// The shield holds on by itself: the finder searches from it until it breaks.
		/// </summary>
		public override void OnAttachedToGrid()
		{
			base.OnAttachedToGrid();
			this.m_playScene.bubbleFinder.AddSearchPoint(this.m_bubbleDef);
		}

		public override void OnCreateRender()
		{
			base.OnCreateRender();
			if (this._dragonLogic != null)
			{
				this.ShowDragonAnimation(true);
			}
		}

		public override void OnRemoveRender()
		{
			if (this._dragonLogic != null)
			{
				this.ShowDragonAnimation(false);
			}
			base.OnRemoveRender();
		}

		private void ShowDragonAnimation(bool show)
		{
			if (this.m_bubbleActor == null)
			{
				return;
			}
			DragonShieldBubbleRender dragonShieldBubbleRender = this.m_bubbleActor as DragonShieldBubbleRender;
			if (show)
			{
				dragonShieldBubbleRender.ShowColorfullAnim();
			}
			else
			{
				dragonShieldBubbleRender.StopColorfullAnim();
			}
		}

		protected override void DoAbility()
		{
			if (this._dragonLogic != null)
			{
				// The dragon reference is cleared here, so a later OnBubbleDestroy skips
				// OnShieldForceDestroy after a normal break.
				this._dragonLogic.FlyToNextBubble(0.5f);
				this._dragonLogic = null;
			}
			this.m_playScene.bubbleFinder.removeSearchPoint(this.m_bubbleDef);
			SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Shield_Break, base.gameObject);
			PointForceEntity pointForceEntity = this.m_playScene.prefabFactory.SpawnEntity<PointForceEntity>(EntityType.Type.PointForce);
			pointForceEntity.transform.SetParent(this.m_playScene.levelTransform.bubblesObjectTr, false);
			pointForceEntity.transform.position = base.transform.position;
			// Only the bit for BubbleLayer.m_attachedLayerIndex is set; for example, index 8 gives
			// 1 << 8 = 256.
			pointForceEntity.m_mask = 1 << BubbleLayer.m_attachedLayerIndex;
			pointForceEntity.SetRadius(2.5f);
			pointForceEntity.ApplyForce(100f, 0.2f);
			base.DoAbility();
		}

		public void DoKillByBubble(BubbleLogicEntity bubble)
		{
			bubble.m_killable.kill(BubbleHitType.HitBySmallBomb, 0f);
			this.m_playScene.levelModifyManager.RequestUpdateHangBubble(0.5f);
			this.m_playScene.levelModifyManager.RequestUpdateLevelScroll(0.6f);
			// IsInvincible is cleared just before the shield's own kill, after the hitting bubble
			// has been killed.
			this.m_killable.IsInvincible = false;
			this.m_killable.kill(BubbleHitType.Any, 0f);
		}

		public override void OnPlayerBubbleAttached(BubbleLogicEntity bubble)
		{
			base.OnPlayerBubbleAttached(bubble);
			if (bubble.m_playerBubbleID != this._lastHitPlayerBubbleId)
			{
				this.OnHitByPlayerBubble(bubble);
			}
		}

		public override void OnHitByPlayerBubble(BubbleLogicEntity bubble)
		{
			base.OnHitByPlayerBubble(bubble);
			// The id is recorded before the early returns, so it is kept even with no dragon or a
			// dead shield.
			this._lastHitPlayerBubbleId = bubble.m_playerBubbleID;
			if (this._dragonLogic == null)
			{
				return;
			}
			if (!this.m_isAlive)
			{
				return;
			}
			// A rainbow bubble always breaks the shield; other types break it only on a colour
			// match, and otherwise the shield re-rolls and returns. The new colour excludes only
			// the old one, so shield A hit by B may become B.
			switch (bubble.m_bubbleType)
			{
			case BubbleType.Type.RainbowBubble:
				break;
			default:
				if (bubble.m_bubbleColor != this.m_bubbleColor)
				{
					this.RandomColor();
					SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Shield_Color, base.gameObject);
					return;
				}
				break;
			}
			this.DoKillByBubble(bubble);
		}

		protected override void OnSave()
		{
			base.OnSave();
			this.ShowDragonAnimation(false);
		}

		internal void OnDragonFlyIn(DragonLogic dragon)
		{
			// A second dragon is logged and ignored.
			if (this._dragonLogic != null)
			{
				Debug.LogError("attach two dragon?");
				return;
			}
			this._dragonLogic = dragon;
			this._dragonLogic.m_dragonEntity.transform.SetParent(base.transform, false);
			this._dragonLogic.m_dragonEntity.transform.localPosition = new Vector3(0f, 0f, -0.99f);
			this.RandomColor();
			this.ShowDragonAnimation(true);
		}

		internal virtual void OnDragonFlyAway()
		{
			if (this._dragonLogic != null)
			{
				this._dragonLogic = null;
			}
		}

		public override void OnBubbleDestroy()
		{
			if (this._dragonLogic != null)
			{
				this._dragonLogic.OnShieldForceDestroy(this);
				this._dragonLogic = null;
			}
			base.OnBubbleDestroy();
		}

		public override void OnPreTakeDamaged(BubbleLogicEntity fromBubble, BubbleHitType type, int numDamaged)
		{
			if (this._dragonLogic == null)
			{
				return;
			}
			// With a dragon attached, light, fire and bomb hits clear IsInvincible; other hit
			// types, or no dragon, leave it as it is.
			switch (type)
			{
			case BubbleHitType.HitByLight:
			case BubbleHitType.HitByFire:
			case BubbleHitType.HitByBomb:
				this.m_killable.IsInvincible = false;
				break;
			}
		}
	}
}
