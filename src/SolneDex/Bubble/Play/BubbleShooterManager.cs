/// <description>延时处理炮弹补充, 等待动画播放完成后才进行补充弹药 </description>

using UnityEngine;
using SolneDex.Bubble.Audio;
using System;
using Random = UnityEngine.Random;


namespace SolneDex.Bubble.Play
{
	/// <summary>
	/// Runs the shooter's ammo slots: First holds the loaded bubble that FireBubble shoots, Second
	/// holds the waiting one, and Third takes part only after UnLockThirdSlot; bubbles move down
	/// this chain from the ammo manager's queue, driven each frame by Update once
	/// FillSlotsFirstTime has enabled auto reload.
	/// </summary>
	public class BubbleShooterManager : MonoBehaviour
	{
		private GamePlayScene _playScene;
		/// <summary>
		/// Assigned only in OnSceneLayoutFinish, so any path that reaches the ammo manager needs
		/// the layout event to have fired first.
		/// </summary>
		private BubbleAmmoManager _ammoManager;

		// 射击辅助指示线
		[SerializeField]
		private ShooterIndicator shooterIndicator;

		// 射击角度限制
		[SerializeField, Range(0, 90)]
		private float angleClamp;

		public float m_angleClamp { get { return angleClamp; } }

		/// <summary>
		/// Indexed by (int)BubbleSlotName and sized to BubbleSlotName.Max, so an order with no
		/// child slot stays null.
		/// </summary>
		private BaseAmmoSlot[] _ammoSlots;

		/// <summary>
		/// Copied into each slot's m_moveDuration in CollectBubbleSlot and SetAmmoSwitchDuration;
		/// changing this field by itself does not reach the slots.
		/// </summary>
		[SerializeField]
		private float _ammoSwitchDuration = 1;

		public float ammoSwitchDuration { get { return _ammoSwitchDuration; } }

		/// <summary>
		/// Set to true on game load; while true, FillSlots fills Second straight from the queue and
		/// AmmoIsIdle ignores Third.
		/// </summary>
		public bool m_thirdSlotIsLocked { get; private set; }



		public System.Action<BubbleShooterManager> m_eventDragBubble;

		[SerializeField]
		private UIBubbleQueueCount _uiQueueCount;

		[SerializeField]
		private BaseBubbleTurret _bubbleTurret;

		public BaseBubbleTurret m_bubbleTurret {
			get {
				return _bubbleTurret;
			}
		}

		private void Awake ()
		{
			// Done in Awake so the slot array is filled before Start or any event handler indexes
			// it.
			CollectBubbleSlot ();
		}

		// Use this for initialization
		void Start ()
		{
			_playScene = GamePlayScene.Instance;
			// Every other subscription waits for the game-loaded event, which in turn subscribes
			// to layout, inventory, run-out and game-start events.
			_playScene.OnEvent<OnGameLoadedEvent> ().Subscribe (OnGameLoaded);
		}

		void OnGameLoaded (OnGameLoadedEvent e)
		{
			_playScene.OnEvent<OnSceneLayoutFinishEvent> ().Subscribe (OnSceneLayoutFinish);

			m_thirdSlotIsLocked = true;
			_playScene.OnEvent<OnPlayerClickInventoryItemEvent> ().Subscribe (OnPlayerClickInventoryItem);
			_playScene.OnEvent<OnBubbleTypeRunOutEvent> ().Subscribe (OnBubbleTypeRunOut);
			_playScene.OnEvent<OnGameStartEvent> ().Subscribe (OnGameStart);
		}

		void OnGameStart (OnGameStartEvent e)
		{
			// Resets the colour odds and takes the virtual ammo count from the level's queue, then
			// discards any bubbles left in First and Second from before; Third is not cleared
			// here.
			_ammoManager.ResetAmmoProbability ();
			_ammoManager.SetVirtualCount (PlaySceneSettings.Instance.levelDefinition.queue);
			// clear old bubble in slot
			var slot = GetBubbleAmmoSlot (BubbleSlotName.First);
			var slot1 = GetBubbleAmmoSlot (BubbleSlotName.Second);
			if (slot.m_bubble != null) {
				var logic = slot.ConsumeAmmo ();
				logic.DestroyBubble (0, 0.1f);
			}
			if (slot1.m_bubble != null) {
				var logic = slot1.ConsumeAmmo ();
				logic.DestroyBubble (0, 0.1f);
			}
			UpdateQueueCountLabel ();
		}

		// 射击角度是否合法
		public bool IsAngleValid (float angle)
		{
			// Angles are in degrees; with angleClamp 30, angles below 30 or above 330 return true,
			// while 90 or 200 return false.
			float minAngle = m_angleClamp;
			float maxAngle = 360 - m_angleClamp;

			if (angle > maxAngle || angle < minAngle) {
				return true;
			}
			return false;
		}

		// 修正射击角度
		public float ClampAngle (float angle)
		{
			float minAngle = m_angleClamp;
			float maxAngle = 360 - m_angleClamp;

			// With angleClamp 30, an angle of 100 becomes 30 and 250 becomes 330, while 10 and 350
			// pass through unchanged.
			if (angle <= 180 && angle > minAngle) {
				return minAngle;
			} else if (angle > 180 && angle < maxAngle) {
				return maxAngle;
			}
			return angle;
		}

		void OnPlayerClickInventoryItem (OnPlayerClickInventoryItemEvent e)
		{
			// Only special bubble types can be pushed from the inventory.
			if (e.bubbleType == BubbleType.Type.RegularBubble) {
				return;
			}

			// Leaves things alone when Second already holds special ammo, and also when First
			// holds a tutorial bubble.
			if (HasSpecialAmmoLoadedAtPrepareSlot ()) {
				return;
			}
			BubbleLogicEntity oldAmmo = GetBubbleAmmoInSlot (BubbleSlotName.First);
			if (oldAmmo != null && oldAmmo.m_spawnReason == BubbleSpawnReason.Tutorials) {
				return;
			}
			BubbleSpawnReason reason = BubbleSpawnReason.Inventory;
			if (e.fromTutorial) {
				reason = BubbleSpawnReason.Tutorials;
			}
			PushBackTopAmmo (new BubbleTypeColor (e.bubbleType), reason);
		}

		bool HasSpecialAmmoLoadedAtPrepareSlot ()
		{
			var slot = GetBubbleAmmoSlot (BubbleSlotName.Second);
			if (slot.m_bubble != null && slot.m_bubble.Data.IsSpecialAmmo) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Handles one slot after a colour has left the ammo manager: a regular bubble whose colour
		/// the manager no longer has gets a new random colour, but only during Playing and only
		/// when the random pick is itself regular.
		/// </summary>
		void OnBubbleTypeRunOut (BaseAmmoSlot slot, BubbleTypeColor typeColor)
		{
			// A slot whose bubble is still dropping, or still on its way in, recolours that bubble.
			BubbleLogicEntity logic = slot.m_bubble;
			if (logic == null) {
				logic = slot.m_dropingBubble;
			}
			if (logic == null) {
				logic = slot.m_incomingBubble;
			}
			if (logic == null) {
				return;
			}
			if (_playScene.gameMode.m_curGameState != GameState.Playing) {
				return;
			}
			if (logic.m_bubbleType != BubbleType.Type.RegularBubble) {
				return;
			}
			if (_ammoManager.HasTypeColor (logic.m_typeColor)) {
				return;
			}
			BubbleTypeColor newType = _ammoManager.GetRandomAmmo ();
			if (newType.type != BubbleType.Type.RegularBubble) {
				return;
			}
			logic.SetColor (newType.color);
		}

		/// <summary>
		/// The manager is updated before the slots are checked, so each slot's HasTypeColor test
		/// already sees the colour removed.
		/// </summary>
		void OnBubbleTypeRunOut (OnBubbleTypeRunOutEvent e)
		{
			Debug.Log ("OnBubbleTypeRunOut + " + e.typeColor);
			if (e.typeColor.type != BubbleType.Type.RegularBubble) {
				return;
			}
			// With ProbabilityCount at 1, the last remaining colour is never removed.
			if (_ammoManager.ProbabilityCount <= 1) {
				return;
			}
			if (_playScene.gameMode.m_gamePlayTarget.isTargetAcquired) {
				return;
			}
			_ammoManager.RemoveAmmoProbability (e.typeColor);
			_ammoManager.UpdateProbability ();
			_ammoManager.RemoveAmmoInStack (e.typeColor);

			var slot1 = GetBubbleAmmoSlot (BubbleSlotName.Second);
			var slot0 = GetBubbleAmmoSlot (BubbleSlotName.First);
			var slot2 = GetBubbleAmmoSlot (BubbleSlotName.Third);
			if (slot0 != null) {
				OnBubbleTypeRunOut (slot0, e.typeColor);
			}
			if (slot1 != null) {
				OnBubbleTypeRunOut (slot1, e.typeColor);
			}
			if (slot2 != null) {
				OnBubbleTypeRunOut (slot2, e.typeColor);
			}
			// The shot indicator takes its colour from First's bubble, so it is refreshed after a
			// recolour.
			if (slot0.m_bubble != null) {
				UpdateIndicator ();
			}
		}

		/// <summary>
		/// Called from FillSlotsFirstTime; each call adds one more handler to First's event.
		/// </summary>
		void ListenAnimation ()
		{
			var slot = GetBubbleAmmoSlot (BubbleSlotName.First);
			slot.m_eventOnHasBubble += OnBubbleSlotHasBubble;
		}

		void OnBubbleSlotHasBubble (BaseAmmoSlot ammoSlot)
		{
			OnBubbleAmmoSwitch (ammoSlot.order, ammoSlot.m_bubble);
		}

		/// <summary>
		/// Picks up the ammo manager and starts the aiming line at First's position.
		/// </summary>
		void OnSceneLayoutFinish (OnSceneLayoutFinishEvent args)
		{
			DebugUtils.Log ("add ammo policy");
			_ammoManager = this._playScene.bubbleAmmoManager;
			BaseAmmoSlot firstSlot = GetBubbleAmmoSlot (BubbleSlotName.First);
			shooterIndicator.startPoint = firstSlot.m_position;
		}

		/// <summary>
		/// Swaps First and Second only when neither slot is busy, both hold bubbles, and First's
		/// bubble did not come from the inventory or a tutorial; otherwise it returns false.
		/// </summary>
		internal bool SwapBubble ()
		{
			BaseAmmoSlot slotPrepare = GetBubbleAmmoSlot (BubbleSlotName.First);
			BaseAmmoSlot slotSecond = GetBubbleAmmoSlot (BubbleSlotName.Second);

			if (slotPrepare.IsBusy || slotSecond.IsBusy) {
				return false;
			}

			var bubblePrepare = slotPrepare.m_bubble;
			var bubbleSecond = slotSecond.m_bubble;
			if (bubblePrepare == null || bubbleSecond == null) {
				return false;
			}
			if (bubblePrepare.m_spawnReason == BubbleSpawnReason.Inventory || bubblePrepare.m_spawnReason == BubbleSpawnReason.Tutorials) {
				return false;
			}
			// consume the bubbles
			slotPrepare.ConsumeAmmo ();
			slotSecond.ConsumeAmmo ();
			// fill the bubble directly
			slotPrepare.FillTargetSlot (bubblePrepare, -1);
			slotSecond.FillTargetSlot (bubbleSecond, -1);
			SingletonMonoBehavior<AudioManager>.Instance.PlaySound (SfxSoundType.Sfx_Bubble_Swipe, gameObject);
			return true;
		}

		public void OnDragTurret ()
		{
			if (m_eventDragBubble != null) {
				m_eventDragBubble (this);
			}
		}

		/// <summary>
		/// Converts the world point to grid coordinates and kills the bubble attached there through
		/// the level modify manager; nothing happens if no bubble is found.
		/// </summary>
		void KillTarget (Vector2 pos)
		{
			var point = this._playScene.gameLevel.WorldPositionToCubic (pos);
			BubbleRender render = _playScene.bubbleMananger.GetAttachedBubble (point);
			if (render != null) {
				var action = LMKillAction.Create (render);
				_playScene.levelModifyManager.PerformAction (action);
			}
		}

		/// <summary>
		/// Sets the shooter's height from the collector's top, raised by an eighth of the turret
		/// height plus half the turret height; with a top of 2 and a turret height of 1.6, y = 2 +
		/// 0.2 + 0.8 = 3.0, with x reset to 0 and scale to 1.
		/// </summary>
		public void DoLayout ()
		{
			// 调整shooter位置
			var collectorWorldTop = _playScene.bubbleCollector.getBoundsWorld ().max.y;
			var boundTurret = _bubbleTurret.GetLocalBounds ();
			collectorWorldTop += boundTurret.size.y / 8;
			var turretWorldHalfBottom = collectorWorldTop + boundTurret.size.y / 2;
			var oldPos = transform.localPosition;
			transform.localPosition = new Vector3 (0, turretWorldHalfBottom, oldPos.z);
			transform.localScale = new Vector3 (1, 1, 1);
		}

		// some developer function for test
		void CommandShoot ()
		{
			FireBubble ();
		}

		public BubbleTypeColor m_loadedBubbleType {
			get {
				const BubbleSlotName firstOrder = BubbleSlotName.First;
				var logic = GetBubbleAmmoInSlot (firstOrder);
				if (logic != null) {
					return logic.m_typeColor;
				} else {
					return BubbleTypeColor.None;
				}
			}
		}

		// 是否可以继续填充ammo
		public bool CanFillAmmo ()
		{
			// True only when First holds no bubble and is not busy.
			if (m_loadedBubbleType != BubbleTypeColor.None) {
				return false;
			}
			const BubbleSlotName firstOrder = BubbleSlotName.First;
			BaseAmmoSlot first = GetBubbleAmmoSlot (firstOrder);
			if (first.IsBusy) {
				return false;
			}
			return true;
		}

		// 实例化ammo
		public BubbleLogicEntity InstanceBubbleAmmo (BubbleTypeColor typeColor)
		{
			return _playScene.gameLevel.SpawnBubbleAmmo (typeColor.type, typeColor.color);
		}

		public BubbleLogicEntity InstanceBubbleAmmo (BubbleType.Type bubbleType)
		{
			return _playScene.gameLevel.SpawnBubbleAmmo (bubbleType, BubbleColor.Color.None); 
		}

		public BubbleLogicEntity InstanceTopAmmoInQueue ()
		{
			var typeColor = _ammoManager.PeekAmmo (0);
			// Peeks first so that an empty queue (None) is left untouched; an entry is popped only
			// when one exists.
			if (typeColor == BubbleTypeColor.None) {
				return null;
			}
			_ammoManager.PopAmmo ();
			return InstanceBubbleAmmo (typeColor);
		}

		public bool OnFinishFillFrontAmmo ()
		{
			return true;
		}

		internal BaseAmmoSlot GetBubbleAmmoSlot (BubbleSlotName order)
		{
			// An order with no child slot yields null, and BubbleSlotName.Max falls outside the
			// array.
			return _ammoSlots [(int)order];
		}

		internal BubbleLogicEntity GetBubbleAmmoInSlot (BubbleSlotName order)
		{
			return GetBubbleAmmoSlot (order).m_bubble;
		}

		// 检查是否要补充炮弹
		public bool AmmoIsIdle {
			// True only when First and Second are both idle, and Third too once it is unlocked;
			// FireBubble refuses to shoot otherwise.
			get {
				const BubbleSlotName firstOrder = BubbleSlotName.First;
				#region "immediate FirstOrder..."

				BaseAmmoSlot firstSlot = GetBubbleAmmoSlot (firstOrder);
				if (firstSlot.IsBusy) {
					return false;
				}

				#endregion

				#region "immediate SecondOrder..."

				const BubbleSlotName secondOrder = BubbleSlotName.Second;
				BaseAmmoSlot secondSlot = GetBubbleAmmoSlot (secondOrder);
				if (secondSlot.IsBusy) {
					return false;
				}

				#endregion

				#region "immediate ThirdOrder..."

				if (!m_thirdSlotIsLocked) {
					const BubbleSlotName thirdOrder = BubbleSlotName.Third;
					BaseAmmoSlot thirdSlot = GetBubbleAmmoSlot (thirdOrder);
					if (thirdSlot.IsBusy) {
						return false;
					}
				}

				#endregion
				return true;
			}
		}

		public void FillSlotsFirstTime ()
		{
			// Turns on both flags that SlotUpdate checks every frame.
			m_autoReload = true;
			m_autoFillTarget = true;
			ListenAnimation ();
		}

		/// <summary>
		/// Moves bubbles one step down the chain: Second into First, then either the queue into
		/// Second while Third is locked, or Third into Second and the queue into Third; a busy
		/// First or Second gets m_requestFillBubble set instead.
		/// </summary>
		public void FillSlots ()
		{
			BaseAmmoSlot slot1 = GetBubbleAmmoSlot (BubbleSlotName.First);
			BaseAmmoSlot slot2 = GetBubbleAmmoSlot (BubbleSlotName.Second);

			if (slot1.m_bubble == null) {
				if (!slot1.IsBusy) {
					// First is filled from Second first, which leaves Second empty so it can take
					// the next bubble later in the same call.
					var bubble1 = slot2.ConsumeAmmo ();
					if (bubble1 != null) {
						slot1.FillSlot (bubble1);
					}
				} else {
					slot1.m_requestFillBubble = true;
				}
			}
			if (m_thirdSlotIsLocked) {
				if (slot2.m_bubble == null) {
					if (!slot2.IsBusy) {
						var bubble2 = InstanceTopAmmoInQueue ();
						if (bubble2 != null) {
							bubble2.transform.localScale = Vector3.one;
							bubble2.transform.position = slot2.m_position;
							slot2.FillSlot (bubble2);
						}
					} else {
						slot2.m_requestFillBubble = true;
					}
				}
			} else {
				BaseAmmoSlot slot3 = GetBubbleAmmoSlot (BubbleSlotName.Third);
				if (slot2.m_bubble == null && !slot2.IsBusy) {
					var bubble2 = slot3.ConsumeAmmo ();
					if (bubble2 != null) {
						slot2.FillSlot (bubble2);
					}
				}
				if (slot3.m_bubble == null && !slot3.IsBusy) {
					var bubble3 = InstanceTopAmmoInQueue ();
					if (bubble3 != null) {
						// A new bubble in Third starts at zero scale, while one placed in Second
						// starts at full scale.
						bubble3.transform.localScale = Vector3.zero;
						bubble3.transform.position = slot3.m_position;
						slot3.FillSlot (bubble3);
					}
				}
			}
		}

		/// <summary>
		/// After a shot, Second's bubble moves on, but only when First is empty and idle and Second
		/// is idle and holds a bubble.
		/// </summary>
		public void FillTargetSlots ()
		{
			BaseAmmoSlot slot1 = GetBubbleAmmoSlot (BubbleSlotName.First);
			if (slot1.m_bubble != null || slot1.IsBusy) {
				return;
			}
			BaseAmmoSlot slot2 = GetBubbleAmmoSlot (BubbleSlotName.Second);
			if (slot2.IsBusy || slot2.m_bubble == null) {
				return;
			}
			slot2.FillTargetSlot (null, -1);
		}

		/// <summary>
		/// Both stay off until FillSlotsFirstTime runs.
		/// </summary>
		bool m_autoReload = false;
		bool m_autoFillTarget = false;

		public void SlotUpdate ()
		{
			if (m_autoReload) {
				AutoReloadUpdate ();
			}
			if (m_autoFillTarget) {
				AutoFillTargetUpdate ();
			}
		}

		/// <summary>
		/// Refills Second from the queue only when it has no bubble present, incoming or dropping
		/// and is not busy.
		/// </summary>
		void AutoReloadUpdate ()
		{
			BaseAmmoSlot slot = GetBubbleAmmoSlot (BubbleSlotName.Second);
			if (slot.m_bubble != null || slot.m_incomingBubble != null || slot.m_dropingBubble != null || slot.IsBusy) {
				return;
			}
			var newBubble = GamePlayScene.Instance.bubbleShooter.InstanceTopAmmoInQueue ();   
			if (newBubble != null) {
				slot.FillSlot (newBubble);
			}
		}

		/// <summary>
		/// Moves Second's bubble to its target slot once that target has no bubble, none incoming,
		/// and is not busy.
		/// </summary>
		void AutoFillTargetUpdate ()
		{
			BaseAmmoSlot secondSlot = GetBubbleAmmoSlot (BubbleSlotName.Second);
			if (secondSlot.m_bubble == null) {
				return;
			}
			var targetSlot = secondSlot.m_targetBubbleSlot;
			if (targetSlot.m_bubble != null || targetSlot.m_incomingBubble != null || targetSlot.IsBusy) {
				return;
			}
			secondSlot.FillTargetSlot (null, -1);
		}

		/// <summary>
		/// Loads an inventory or tutorial bubble into First and returns false if either slot is
		/// busy, First is empty, or the bubble can't be made; special ammo already in First is
		/// destroyed, and picking the same type again just refills the slots, which cancels it.
		/// </summary>
		internal bool PushBackTopAmmo (BubbleTypeColor typeColor, BubbleSpawnReason reason)
		{
			BaseAmmoSlot firstSlot = GetBubbleAmmoSlot (BubbleSlotName.First);
			BaseAmmoSlot secondSlot = GetBubbleAmmoSlot (BubbleSlotName.Second);

			if (firstSlot.IsBusy || secondSlot.IsBusy) {
				Debug.Log ("pushbackTopAmmo fail");
				return false;
			}
			if (firstSlot.m_bubble == null) {
				return false;
			}
			if (firstSlot.m_bubble.Data.IsSpecialAmmo) {
				var logic = firstSlot.ConsumeAmmo ();
				logic.DestroyBubble (0, 0.1f);
				if (logic.m_bubbleType == typeColor.type) {
					FillSlots ();
				} else {
					var sameTypeAmmo = InstanceBubbleAmmo (typeColor);
					if (sameTypeAmmo == null) {
						Debug.Log ("can not instance new bubble " + typeColor.ToString ());
						return false;
					}
					sameTypeAmmo.OnSpawnReason (reason);
					firstSlot.FillSlot (sameTypeAmmo, 0);
				}
			} else {
				var newAmmo = InstanceBubbleAmmo (typeColor);
				if (newAmmo == null) {
					Debug.Log ("can not instance new bubble " + typeColor.ToString ());
					return false;
				}
				newAmmo.OnSpawnReason (reason);
				var oldAmmo = firstSlot.ConsumeAmmo ();
				var oldAmmo2 = secondSlot.ConsumeAmmo ();
				if (oldAmmo2 != null) {
					_ammoManager.PushAmmo (oldAmmo2.m_typeColor);
					oldAmmo2.DestroyBubble (0, 0.1f);
				}
				if (oldAmmo != null) {
					secondSlot.FillSlot (oldAmmo);
				}
				firstSlot.FillSlot (newAmmo, 0);
			}
			UpdateQueueCountLabel ();
			OnBubbleAmmoSwitch (BubbleSlotName.First, firstSlot.m_bubble);
			SingletonMonoBehavior<AudioManager>.Instance.PlaySound (SfxSoundType.Sfx_Bubble_Swipe, gameObject);
			return true;
		}

		/// <summary> 发射炸弹 </summary>
		internal bool FireBubble ()
		{
			// Shooting needs every active slot idle and a bubble in First.
			if (!AmmoIsIdle) {
				return false;
			}
			BaseAmmoSlot firstSlot = GetBubbleAmmoSlot (BubbleSlotName.First);
			if (firstSlot.m_bubble == null) {
				DebugUtils.Log ("no bubble, wait for load");
				return false;
			}
			BubbleLogicEntity ammoLogic = firstSlot.ConsumeAmmo ();
			if (ammoLogic == null) {
				return false;
			}
			// SetParent with false keeps the local values, so the position is set explicitly from
			// the slot's world point, with z set to -1.
			ammoLogic.transform.SetParent (_playScene.objectRoot.transform, false);
			var localPos = _playScene.objectRoot.transform.parent.InverseTransformPoint (firstSlot.m_position);
			ammoLogic.transform.localPosition = new Vector3 (localPos.x, localPos.y, -1);
			ammoLogic.transform.localScale = Vector3.one;

			// Only inventory bubbles publish a consume event; tutorial bubbles do not.
			if (ammoLogic.m_spawnReason == BubbleSpawnReason.Inventory) {
				this._playScene.Publish (new OnComsumeInventoryItemEvent {bubbleType = ammoLogic.m_bubbleType});
			}
			DebugUtils.Log ("dir " + _bubbleTurret.m_shooterDir);
			ammoLogic.Shoot (_bubbleTurret.m_shooterDir);
			// Starts moving Second toward First, then reports First as empty by switching it to
			// null.
			FillTargetSlots ();
			UpdateQueueCountLabel ();
			OnBubbleAmmoSwitch (BubbleSlotName.First, null);
			_playScene.Publish (new OnShootBubbleEvent { bubbleLogic = ammoLogic, isFinished = false });

			// First has already been consumed, so 0 means the queue and both slots are empty.
			if (GetBubbleQueueCount () == 0) {
				_playScene.gameMode.OnOutOfBubbleAmmo ();
			}

			if (UnityEngine.Input.GetKey (KeyCode.LeftApple)) {
				Debug.Break ();
			}

			m_bubbleTurret.PlayShootAnim ();
			return true;
		}

		public void ShowShooter ()
		{
			// Enables auto reload and shows the count label.
			FillSlotsFirstTime ();
			_uiQueueCount.gameObject.SetActive (true); 
			UpdateQueueCountLabel ();
		}

		BubbleSlotName IndexToSlotOrder (int index)
		{
			// Maps 0, 1 and 2 to the three slots; any other index returns Max.
			if (index == 0) {
				return BubbleSlotName.First;
			} else if (index == 1) {
				return BubbleSlotName.Second;
			} else if (index == 2) {
				return BubbleSlotName.Third;
			}
			return BubbleSlotName.Max;
		}

		void CollectBubbleSlot ()
		{
			// Each child slot is stored at its own order; if two slots share an order, the later
			// one replaces the earlier.
			var slots = gameObject.GetComponentsInChildren<BaseAmmoSlot> ();
			_ammoSlots = new BaseAmmoSlot[(int)BubbleSlotName.Max];
			foreach (var slot in slots) {
				_ammoSlots [(int)slot.order] = slot;
				slot.m_moveDuration = ammoSwitchDuration;
			}
		}

		internal void AddBubbleSlot (BaseAmmoSlot slot)
		{
			// Refuses to replace a slot that is already registered for that order.
			if (_ammoSlots [(int)slot.order] != null) {
				Debug.LogError ("AddSlot fail");
				return;
			}
			_ammoSlots [(int)slot.order] = slot;
		}

		public void UnLockThirdSlot ()
		{
			// Only OnGameLoaded sets the lock back to true.
			if (!m_thirdSlotIsLocked) {
				return;
			}
			{
				m_thirdSlotIsLocked = false;
			}
		}

		public int GetBubbleQueueCount ()
		{
			// Adds one for each of First and Second when it holds or drops a bubble; Third is not
			// counted, so with AmmoCount 5, a loaded First and a dropping Second the result is 7.
			var count = _ammoManager.AmmoCount;
			BaseAmmoSlot slot1 = GetBubbleAmmoSlot (BubbleSlotName.First);
			BaseAmmoSlot slot2 = GetBubbleAmmoSlot (BubbleSlotName.Second);
			if (slot1.m_bubble != null || slot1.m_dropingBubble != null) {
				count++;
			}
			if (slot2.m_bubble != null || slot2.m_dropingBubble != null) {
				count++;
			}
			return count;
		}

		public Vector2 GetFirstSlotPosition ()
		{
			return GetBubbleAmmoSlot (BubbleSlotName.First).m_position;
		}

		public void OnDropAwardBubble ()
		{
			// An award always adds one regular bubble.
			OnDropBubble (ReplenishmentReason.Award10, BubbleType.Type.RegularBubble);  
		}

		public void OnDropBubble (ReplenishmentReason reason, BubbleType.Type bubbleType = BubbleType.Type.RegularBubble, int count = 1)
		{
			var slot = GetBubbleAmmoSlot (BubbleSlotName.First);
			// A special bubble goes straight into an idle, empty First and ignores count; in every
			// other case, count is added to the virtual queue, and the slots refill only while the
			// player can play.
			if (bubbleType != BubbleType.Type.RegularBubble && !slot.IsBusy && slot.m_bubble == null) {
				// 瞬时完成弹药补充
				var logic = InstanceBubbleAmmo (bubbleType);
				logic.OnSpawnReason (BubbleSpawnReason.UserReplenishment);
				slot.FillSlot (logic, 0);
			} else {
				// 只增加补充弹药的数量
				//update virtual count
				_ammoManager.AddVirtualCount (count);
				if (_playScene.IsPlayerCanPlay) {
					FillSlots ();
				}
			}
			UpdateQueueCountLabel ();
			SingletonMonoBehavior<AudioManager>.Instance.PlaySound (SfxSoundType.Sfx_Award_Bubble, gameObject);
		}

		// 更新弹药数量
		public void UpdateQueueCountLabel ()
		{
			_uiQueueCount.UpdateCount (GetBubbleQueueCount ());
		}

		void UpdateIndicator ()
		{
			var logic = GetBubbleAmmoInSlot (BubbleSlotName.First);
			if (logic == null) {
				return;
			}
			// Falls back to white when the colour has no settings entry.
			var entry = PlaySceneSettings.Instance.getBubbleColorInfo (logic.m_bubbleColor);
			Color pathColor;
			if (entry != null) {
				pathColor = entry.realColor; 
			} else {
				pathColor = Color.white;
			}
			shooterIndicator.setColor (pathColor);

			shooterIndicator.bubbleRadius = logic.m_bubbleActor.m_bubbleRadius;
		}

		void OnBubbleAmmoSwitch (BubbleSlotName order, BubbleLogicEntity bubbleAmmo)
		{
			BubbleColorMap colorInfo = null;
			// Colour info is looked up only for coloured bubbles; the event is still published
			// when bubbleAmmo is null.
			if (bubbleAmmo != null && bubbleAmmo.m_bubbleColor != BubbleColor.Color.None) {
				colorInfo = PlaySceneSettings.Instance.getBubbleColorInfo (bubbleAmmo.m_bubbleColor);
			}
			if (bubbleAmmo != null) {
				bubbleAmmo.OnBubbleLoadToSlot (order);
			}
			if (order == BubbleSlotName.First) {
				UpdateIndicator ();
			}
			_playScene.Publish (new OnBubbleAmmoSlotSwithEvent {
				slot = order,
				bubbleAmmo = bubbleAmmo,
				colorInfo = colorInfo,
			});
		}

		internal void SetAmmoSwitchDuration (float duration)
		{
			this._ammoSwitchDuration = duration;
			// Entries for orders with no slot are skipped.
			for (int i = 0; i < _ammoSlots.Length; i++) {
				var slot = _ammoSlots [i];
				if (slot != null) {
					slot.m_moveDuration = duration;
				}
			}
		}

		void Update ()
		{
			// Drives auto reload and auto fill once per frame.
			SlotUpdate ();
		}
	}
}
