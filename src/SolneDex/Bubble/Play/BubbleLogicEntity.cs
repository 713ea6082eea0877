/*
 * Holds the game logic of one bubble, kept apart from its visual render, which is created and
 * removed as visibility changes. A table of enter and exit actions, indexed by BubbleState, drives
 * layers, physics and collider changes whenever TriggerState moves the bubble between states.
 * Death arrives through the BubbleKillable events: OnDead detaches the bubble from the level and
 * then runs a per-hit-type death callback or the default destroy. Hanging and delayed destruction
 * go through the scene's timer manager and come back as OnTimerUp codes. Awake builds the reusable
 * objects once per component, and Create resets the per-spawn state before each use.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SolneDex.Bubble.Audio;
using UnityEngine;


namespace SolneDex.Bubble.Play
{
	// ---------------------------------------------------------------------------
	// BubbleLogicEntity
	// ---------------------------------------------------------------------------
	[DisallowMultipleComponent]
	public abstract class BubbleLogicEntity : EntityBase
	{
		/// <summary>
		/// This node stored all the activated bubble
		/// </summary>
		public LinkedListNode<BubbleLogicEntity> m_listNode;
		/// <summary>
		/// Each entity owns its LinkedListNode objects, so it can be linked into manager lists
		/// without allocating; a node can sit in only one list at a time.
		/// </summary>
		public LinkedListNode<BubbleLogicEntity> m_trackerNode;
		/// <summary>
		/// The three timer records are built once in Awake with their own list node and a back
		/// reference to this entity, so the same record can be handed to AddTimer again on every
		/// spawn.
		/// </summary>
		internal TimerInfo m_deathTimerInfo = null;
		internal TimerInfo m_hangTimerInfo = null;
		internal TimerInfo m_destroyTimerInfo = null;

		// Fields
		[NonSerialized]
		public int m_playerBubbleID = 0;
		[NonSerialized]
		public bool m_isMovingByWindmill = false;
		/// <summary>
		/// World position captured in OnPrePlayerBubbleAttachToGrid just before a shot bubble snaps
		/// into the grid; the z component is dropped by the Vector2 conversion.
		/// </summary>
		private Vector2 _playerBubbleAttachedPosition;

		// Props
		public abstract BubbleType.Type m_bubbleType { get; }
		[SerializeField]
		private float _bodyMass = 1.0f;

		[SerializeField]
		private BubbleKillable _killable;

		/// <summary>
		/// Bit mask of BubbleAttrType values, cleared to 0 by DoInit on every Create.
		/// </summary>
		public uint Attr { get; protected set; }
		/// <summary>
		/// True only when every bit of type is set: with Attr = 0b0110, type 0b0010 gives true and
		/// type 0b0011 gives false; type 0 always gives true.
		/// </summary>
		public bool HasAttrFlag(uint type) { return (Attr & type) == type; }
		public void RemoveAttrFlag(uint type)
		{
			Attr &= ~type;
		}
		public void AddAttrFlag(uint type)
		{
			Attr |= type;
		}
		/// <summary>
		/// Replaces the whole mask rather than merging, and it does not run the OnAttrOn or
		/// OnAttrOff hooks that AddAttr and RemoveAttr use.
		/// </summary>
		public void SetAttrFlag(uint attr)
		{
			Attr = attr;
		}




		/// <summary>
		/// The node's List property is null while this bubble is out of the render list;
		/// OnCreateRender and OnRemoveRender test it to avoid adding twice or removing an absent
		/// node.
		/// </summary>
		public LinkedListNode<BubbleLogicEntity> m_renderListNode;


		Transform _cachedTransform = null;
		protected BubbleColor.Color _bubbleColor = BubbleColor.Color.None;
		/// <summary>
		/// Set by Shoot and cleared by OnEndShoot; OnEndShoot logs an error and does nothing when
		/// it is null.
		/// </summary>
		BubbleShootable _bubbleShootable;

		

		/// <summary>
		/// Indexed by (int)BubbleState and filled in InitState; a null slot is skipped by
		/// TriggerState.
		/// </summary>
		System.Action[] m_stateEnterAction;
		System.Action[] m_stateExitAction;

		public override EntityType.Type entityType { get { return EntityType.Type.BubbleLogic; } }

		public Visibility m_visibility { get; protected set; }


		internal BubbleItem m_bubbleDef { get; private set; }
		public GamePlayScene m_playScene { get; private set; }



		// Represents the visual representation of this logically created bubble
		// Only when the bubble is visible on the screen, fake gravity applied to it, shoot it, and then it might detach from hexgrid
		// In these situations, the actor will be created. When it hits the ceiling, or other bubbles, it will be destroyed and be attached to the hexgrid.
		public BubbleSpawnReason m_spawnReason { get; protected set; }
		public BubbleRender m_bubbleActor { get; protected set; }
		public BubbleKillable m_killable { get { return _killable; } }


		public Vector2 m_playerBubbleAttachedPosition { get { return _playerBubbleAttachedPosition; } }

		/// <summary>
		/// Resolves transform lazily on first use; Awake also fills the cache directly.
		/// </summary>
		public Transform m_cachedTransform
		{
			get
			{
				if (_cachedTransform == null)
				{
					_cachedTransform = transform;
				}

				return _cachedTransform;
			}
		}

		/// <summary>
		/// Both Invisible and Attached count as being in the grid: Attached has a render and
		/// Invisible does not.
		/// </summary>
		public bool m_isAttachedToGrid { get { return m_currectState == BubbleState.Invisible || m_currectState == BubbleState.Attached; } }
		public bool m_isHang { get; protected set; }
		public int m_health { get; set; }
		/// <summary>
		/// Hang sets health to 0 and the hang flag together, so a hanging bubble reads as dead
		/// through either test.
		/// </summary>
		public bool m_isAlive { get { return m_health > 0 && m_isHang == false; } }

		public Rigidbody2D m_rigidBody2d { get; protected set; }

		public BubbleState m_currectState { get; protected set; }
		public BubbleState m_lastState { get; protected set; }

		public BubbleEntityData Data { get; protected set; }

		public virtual BubbleColor.Color m_bubbleColor { 
			get { return _bubbleColor; }  
			set { _bubbleColor = value; } 
		}

		/// <summary>
		/// Builds a new value from the current type and color on every read, so later SetColor
		/// calls show up in the result.
		/// </summary>
		public virtual BubbleTypeColor m_typeColor { get { return new BubbleTypeColor(m_bubbleType, m_bubbleColor); } }

		/// <summary>
		/// Grid-space target computed in SetGridPosition; it is used when the bubble becomes
		/// visible and when a shot bubble settles, to place the transform or the render anchor.
		/// </summary>
		public Vector2 m_visualPosition { get; protected set; }


		// Impls
		protected System.Action[] _deathImpl = new System.Action[(int)BubbleHitType.End];
		/// <summary>
		/// Runs once per component, so everything built here survives pooled reuse, while the
		/// per-spawn fields are reset in DoInit. InitState must come last, because the forced None
		/// entry calls UpdateLayer through the state table.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			m_bubbleDef = new BubbleItem();
			m_bubbleDef.SetLogic(this);
			_cachedTransform = transform;
			
			m_renderListNode = new LinkedListNode<BubbleLogicEntity>(this);
			m_listNode = new LinkedListNode<BubbleLogicEntity>(this);

			if (m_deathTimerInfo == null)
			{
				m_deathTimerInfo = new TimerInfo();
				m_deathTimerInfo.node = new LinkedListNode<TimerInfo>(m_deathTimerInfo);
				m_deathTimerInfo.logic = this;
			}

			if (m_hangTimerInfo == null)
			{
				m_hangTimerInfo = new TimerInfo();
				m_hangTimerInfo.node = new LinkedListNode<TimerInfo>(m_hangTimerInfo);
				m_hangTimerInfo.logic = this;
			}

			if (m_destroyTimerInfo == null)
			{
				m_destroyTimerInfo = new TimerInfo();
				m_destroyTimerInfo.node = new LinkedListNode<TimerInfo>(m_destroyTimerInfo);
				m_destroyTimerInfo.logic = this;
			}

			if (m_trackerNode == null)
                m_trackerNode = new LinkedListNode<BubbleLogicEntity>(this);
			
			InitState();
		}
        
		internal void Create()
		{
			DoInit();
			
		}
		
		/// <summary>
		/// Data is looked up only when it is still null, so a component keeps its first
		/// BubbleEntityData across later Create calls. The killable is initialised and subscribed
		/// to OnDying and OnDead before its invincibility is copied from Data.
		/// </summary>
		protected virtual void DoInit()
		{
			m_bubbleDef.Init(m_bubbleType);

			m_playScene = GamePlayScene.Instance;

			if (Data == null)
			{
				Data = BubbleEntityManager.Instance.GetEntityByBubbleType(m_bubbleType);
			}

			m_currectState = BubbleState.None;
			m_lastState = BubbleState.None;
			m_killable.DoInit(this);
			m_killable.onDyingEvent += OnDying;
			m_killable.onDeadEvent += OnDead;
			m_killable.IsInvincible = Data.IsInvincible;

			m_playerBubbleID = 0;
			m_isMovingByWindmill = false;

			m_visibility = Visibility.Invisible;
			transform.localScale = Vector3.one;
			m_spawnReason = BubbleSpawnReason.Predefine;

			// NOTE: hard code, something might wrong with the level editor
			if (m_bubbleType != BubbleType.Type.GroupBody)
				m_health = Data.defaultHealth;
			m_isHang = false;
			Attr = 0;
        }
        
		void InitState()
		{
			// The arrays are indexed by the state value, so every state below Count needs a slot. A
			// null slot means that state has no enter or exit work.
			m_stateEnterAction = new System.Action[(int)BubbleState.Count];
			m_stateExitAction = new System.Action[(int)BubbleState.Count];

			m_stateEnterAction[(int)BubbleState.Ammo] = Ammo_OnEnter;
			m_stateExitAction[(int)BubbleState.Ammo] = Ammo_OnExit;
			m_stateEnterAction[(int)BubbleState.Attached] = Attached_OnEnter;
			m_stateExitAction[(int)BubbleState.Attached] = Attached_OnExit;
			m_stateEnterAction[(int)BubbleState.Invisible] = Invisible_OnEnter;
			m_stateExitAction[(int)BubbleState.Invisible] = Invisible_OnExit;
			m_stateEnterAction[(int)BubbleState.Hang] = Hang_OnEnter;
			m_stateExitAction[(int)BubbleState.Hang] = Hang_OnExit;
			m_stateEnterAction[(int)BubbleState.None] = None_OnEnter;
			m_stateExitAction[(int)BubbleState.None] = null;
			m_stateEnterAction[(int)BubbleState.Detached] = Detached_OnEnter;
			m_stateExitAction[(int)BubbleState.Detached] = null;

			m_currectState = BubbleState.None;
			m_lastState = BubbleState.None;
			// Forcing lets None run its enter action even though the current state is already
			// None; at this point m_bubbleActor is null, so the layer update does nothing.
			TriggerState(BubbleState.None, true);
		}
        
		/// <summary>
		/// The caller hands over ownership of results: this default clears it and returns it to
		/// ListPool, so the caller must not use the list after the call.
		/// </summary>
		internal virtual void TriggerPlayerBubbleEffect(List<BubbleHitResult> results, BubbleLogicEntity hitBubble)
		{
			// default implementation
			results.Clear();
			ListPool<BubbleHitResult>.Release(results);
		}

		public bool IsAttachedAndVisible { get { return m_isAttachedToGrid && m_currectState == BubbleState.Attached && m_isAlive; } }

		/// <summary>
		/// A new shootable is spawned only when no BubbleShootable exists among the children. It is
		/// given this logic, then launched along dir at speed 14, and the shoot sound plays last.
		/// </summary>
		public virtual void Shoot(Vector2 dir)
		{
			if (m_currectState != BubbleState.Ammo)
			{
				Debug.LogError("Only can shoot ammo type bubble");
			}

			var shootable = GetComponentInChildren<BubbleShootable>();

			if (shootable != null)
			{
				Debug.LogError("bubble already has shootable????");
				return;
			}

			shootable = CreateShootable();
			_bubbleShootable = shootable;
			shootable.OnAttachBubbleLogic(this);
			shootable.OnShoot(dir, 14f);
			PlaySoundShoot();
		}
        
		protected virtual void PlaySoundShoot()
		{
			AudioManager.Instance.PlaySound(SfxSoundType.Sfx_Shoot_Bubble,
				gameObject);
		}

		public virtual void OnStartShoot()
		{

		}

		/// <summary>
		/// Returns the shootable spawned by Shoot to its pool immediately, with zero delays, and
		/// forgets the reference so a later Shoot can create a fresh one.
		/// </summary>
		public virtual void OnEndShoot()
		{
			if (_bubbleShootable == null)
			{
				Debug.LogError("cannot get the shootable?");
				return;
			}

			_bubbleShootable.Despawn(0f, 0f);
			_bubbleShootable = null;
		}
        
		protected virtual BubbleShootable CreateShootable()
		{
			return m_playScene.prefabFactory.SpawnEntity<BubbleShootable>(EntityType.Type.RegularBubbleShootable);
		}

		#region State Management
		void UpdateLayer(int layer)
		{
			if (m_bubbleActor != null)
			{
				m_bubbleActor.UpdateLayer(layer);
			}
		}

		/// <summary>
		/// Without forced, a request for the current state does nothing. With forced, the exit and
		/// enter actions of that same state both run again.
		/// </summary>
		public void TriggerState(BubbleState state, bool forced = false)
		{
			if (!forced && m_currectState == state)
				return;

			// The fields are updated before the handlers run, so inside an exit action
			// m_currectState already holds the new state and m_lastState holds the one being left.
			m_lastState = m_currectState;
			m_currectState = state;

			var stateExit = m_stateExitAction[(int)m_lastState];
			if (stateExit != null)
				stateExit();

			var stateEnter = m_stateEnterAction[(int)state];
			if (stateEnter != null)
				stateEnter();
		}

		protected virtual void SetupHangPhysics()
		{
			// A new Rigidbody2D is added on each hang entry and destroyed again by Hang_OnExit, so
			// the bubble falls under gravity only while it is in Hang.
			var rb = gameObject.AddComponent<Rigidbody2D>();
			m_rigidBody2d = rb;
			rb.isKinematic = false;
			rb.mass = _bodyMass;
			// Random initial push: x is in [-1, 1] and y in [-0.5, 0.5], so hanging bubbles spread
			// sideways as they drop.
			rb.velocity = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-0.5f, 0.5f));
			rb.gravityScale = 1.0f;
			rb.constraints = RigidbodyConstraints2D.None;
			rb.collisionDetectionMode = CollisionDetectionMode2D.None;
			rb.drag = 0.1f;
			rb.simulated = true;
			rb.WakeUp();
		}

		protected virtual void Hang_OnEnter()
		{
			UpdateLayer(BubbleLayer.m_hangLayerIndex);
			SetupHangPhysics();
			// worldPositionStays is true, so the bubble keeps its screen position while it moves
			// under the hang root.
			m_cachedTransform.SetParent(m_playScene.levelTransform.hangRoot.transform, true);
		}
		protected virtual void Hang_OnExit()
		{
			// Destroys the body added in SetupHangPhysics; leaving Hang, for example through
			// DestroyBubble setting None, removes the physics.
			Destroy(m_rigidBody2d);
			m_rigidBody2d = null;
		}

		protected virtual void SetupAttachedPhysics()
		{

		}

		protected virtual void Attached_OnEnter()
		{
			UpdateLayer(BubbleLayer.m_attachedLayerIndex);
			SetupAttachedPhysics();
		}

		protected virtual void Attached_OnExit()
		{

		}

		protected virtual void Detached_OnEnter()
		{
			UpdateLayer(BubbleLayer.m_ignoreLayerIndex);
		}

		protected virtual void Invisible_OnEnter() { }
		protected virtual void Invisible_OnExit() { }

		protected virtual void Ammo_OnEnter()
		{
			UpdateLayer(BubbleLayer.m_ammoLayerIndex);
			// Dereferences m_bubbleActor without a null check, so the Ammo state needs the render
			// to exist already. The main collider stays off while the bubble is ammo, and
			// Ammo_OnExit turns it back on.
			if (m_bubbleActor.m_mainColliderGO != null)
				m_bubbleActor.m_mainColliderGO.SetActive(false);
		}
		protected virtual void Ammo_OnExit()
		{
			if (m_bubbleActor.m_mainColliderGO != null)
				m_bubbleActor.m_mainColliderGO.SetActive(true);
		}

		protected virtual void None_OnEnter()
		{
			UpdateLayer(BubbleLayer.m_ignoreLayerIndex);
        }
        
		protected virtual void OnAttachedBodyToGrid()
		{
			CreateBodys();
		}

		protected virtual void OnDetachedBodyFromGrid()
		{
			RemoveBodys();
		}

		// this bubble should be attached to the grid
		public virtual void OnAttachedToGrid()
		{
			// Body setup runs first, then the state is chosen by whether a render exists: no
			// render gives Invisible and a render gives Attached. OnCreateRender and
			// OnRemoveRender later switch between these two states.
			OnAttachedBodyToGrid();
			if (m_bubbleActor == null)
			{
				TriggerState(BubbleState.Invisible);
			}
			else
			{
				TriggerState(BubbleState.Attached);
			}
		}

		public virtual void OnDetachFromGrid()
        {
			OnDetachedBodyFromGrid();
            TriggerState(BubbleState.Detached);
        }
        
		public virtual void OnAddNeighbor(BubbleLogicEntity other)
		{

		}

		public virtual void OnRemoveNeighbor(BubbleLogicEntity other)
		{

		}
		protected virtual void CreateBodys()
		{

		}
		protected virtual void RemoveBodys()
		{

		}

		public virtual void AttachBody(BubbleLogicEntity body) { }
		public virtual void DetachBody(BubbleLogicEntity body) { }
		#endregion

		#region Dead Logic
		// bubble could be killed by different of reasons (currently implemented on may type of bubble)
		// but they all could be killed by different types of bubble's impact (fireball hitting bubble, laser destroy bubble, etc...
		// 
		// so this specification is something like this implemented for player bubble impact reaction
		public void RegistDeathActionCallback(BubbleHitType type, System.Action d)
		{
			// A += on a null slot just yields d. A second registration for the same hit type is
			// logged but kept, so both delegates run on death.
			var action = _deathImpl[(int)type];
			action += d;
			if (action.GetInvocationList().Length > 1)
			{
				Debug.LogError("multiple death call back?");
			}
			_deathImpl[(int)type] = action;

		}

		/// <summary>
		/// Removing the last delegate leaves the slot null, and OnDead then falls back to the Any
		/// handler or the default destroy.
		/// </summary>
		public void UnregistDeathActionCallback(BubbleHitType type, System.Action d)
		{
			var action = _deathImpl[(int)type];
			action -= d;
			_deathImpl[(int)type] = action;
		}

		System.Action GetDeathActionImpl(BubbleHitType type)
		{
			return _deathImpl[(int)type];
		}


		protected virtual void OnDying() { }

		/// <summary>
		/// The bubble is made visible first, so a render exists for whatever death effect follows.
		/// A grid bubble tells its neighbors it is leaving and is detached from the level before
		/// any death action runs.
		/// </summary>
		protected virtual void OnDead()
		{
			UpdateVisibility(Visibility.Visible);

			if (m_isAttachedToGrid)
			{
				// clean the neighbor list here since I don't want destruction animation affect the rest of processes
				NotifyNeighbor(true);

				// this will stop listening any future events
				m_playScene.bubbleMananger.DetachBubbleFromLevel(this);
			}

			// The exact killedReason handler wins, then the Any handler, and only when both are
			// null is the bubble destroyed through the manager. For example, killedReason
			// HitByWall with only an Any handler registered runs the Any handler.
			var action = GetDeathActionImpl(m_killable.killedReason);
			var actionAny = GetDeathActionImpl(BubbleHitType.Any);
			if (action != null)
			{
				action();
			}
			else if (actionAny != null)
			{
				actionAny();
			}
			else
			{
				// default behavior
				// destroy the bubble

				m_playScene.bubbleMananger.DestroyBubble(this);
			}
		}

		public virtual void OnBubbleHitWallTrigger()
		{
			DebugUtils.Log("onBubbleHitWallTrigger");
		}

		public virtual void OnBubbleLoadToSlot(BubbleSlotName order) { }
		/// <summary>
		/// Only a bubble in the grid that is not already hanging can hang. Health becomes 0 and the
		/// hang flag is set at once, while the detach and the state change are deferred to OnHang
		/// through the hang timer.
		/// </summary>
		public virtual void Hang()
		{
			if (!m_isAttachedToGrid)
			{
				Debug.LogError("cannot hang non attached bubble");
				return;
			}

			if (m_isHang || m_currectState == BubbleState.Hang)
			{
				Debug.LogError("hang twice?");
				return;
			}
			
			UpdateVisibility(Visibility.Visible);

			m_isHang = true;
			m_health = 0;
            
			// The code 1 matches the branch in OnTimerUp that calls OnHang; the delay is 0.
			m_playScene.bubbleTimerManager.AddTimer(m_hangTimerInfo, 0.0f, 1);
		}

		/// <summary>
		/// The bubble is detached from the level before entering Hang, and Hang_OnEnter then adds
		/// physics and reparents it under the hang root.
		/// </summary>
		protected virtual void OnHang()
		{
			m_playScene.bubbleMananger.DetachBubbleFromLevel(this);
			TriggerState(BubbleState.Hang);
		}
		#endregion

		public virtual void OnPlayerBubbleAttached(BubbleLogicEntity bubble) { }
		public virtual void OnHitByPlayerBubble(BubbleLogicEntity bubble) { }

		internal virtual void SetGridPosition(HexPoint hexpoint)
		{
			// Grid3AnimBubble is drawn 0.2 units lower than its cell; all other types sit exactly
			// on the cell position from CubicToBubblesObjectPosition.
			var offset = m_bubbleType == BubbleType.Type.Grid3AnimBubble ? new Vector2(0,-0.2f) : Vector2.zero;
			m_bubbleDef.hexPoint = hexpoint;
			m_visualPosition = m_playScene.gameLevel.CubicToBubblesObjectPosition(hexpoint) + offset;

			if (m_bubbleActor != null)
			{
				m_bubbleActor.OnGridPositionChanged();
			}
		}

		public virtual void SetColor(BubbleColor.Color color)
		{
			// NOTE: this color could be, single color, special color, mixed color
			// different implementation should be implemented in different classes
			m_bubbleColor = color;

			if (m_bubbleActor != null)
			{
				m_bubbleActor.OnSetColor(color);
			}
		}

		// NOTE: these attribute can be reset when bubble is spawned from the pool, please use it carefully
		public virtual void AddAttr(BubbleAttrType type)
		{
			// The hook runs only on a real change, so adding a set flag or removing a clear one
			// calls nothing. The base OnAttrOn and OnAttrOff do the actual bit change, so an
			// override that skips the base call leaves Attr unchanged.
			if (HasAttrFlag((uint)type))
				return;
			OnAttrOn(type);
		}

		public virtual void RemoveAttr(BubbleAttrType type)
		{
			if (!HasAttrFlag((uint)type))
				return;
			OnAttrOff(type);
		}

		public virtual void OnBubbleDestroy()
		{
			if (m_visibility != Visibility.Invisible)
			{
				UpdateVisibility(Visibility.Invisible);
			}
		}

		public override void OnDespawn()
		{
			if (m_bubbleActor != null)
			{
				m_bubbleActor.DetachLogic();
				m_bubbleActor.Despawn(0f, 0f);
				m_bubbleActor = null;
			}

			if (m_isAttachedToGrid)
			{
				Debug.Break();
			}
			base.OnDespawn();

		}

		public virtual void OnAttrOn(BubbleAttrType type)
		{
			AddAttrFlag((uint)type);
		}

		public virtual void OnAttrOff(BubbleAttrType type)
		{
			RemoveAttrFlag((uint)type);
		}

		public virtual int OnTakeDamaged(BubbleLogicEntity fromBubble, BubbleHitType type, int numDamaged)
		{
			return numDamaged;
		}

		public virtual void OnPreTakeDamaged(BubbleLogicEntity fromBubble, BubbleHitType type, int numDamaged) { }
		
		/// <summary>
		/// The codes in the shown code match AddTimer calls: 1 is scheduled by Hang and 2 by
		/// OnKilledByIceSkill. Code 0 triggers death through the killable, and any other value is
		/// ignored.
		/// </summary>
		public virtual void OnTimerUp(int arg)
		{
			if (arg == 0)
			{
				m_killable.TriggerDead();
			}
			else if (arg == 1)
            {
				OnHang();
			}
            else if(arg == 2)
            {
                DestroyBubble(0f, 0.1f);
            }
        }

		public virtual bool OnDragToBlackHole(BubbleRender blackHole)
		{
			return false;
		}

		/// <summary>
		/// Runs while the bubble is still at its flight position, before it is reparented into the
		/// bubble container.
		/// </summary>
		internal virtual void OnPrePlayerBubbleAttachToGrid(BubbleLogicEntity hitBubble)
		{
			// record down the position
			_playerBubbleAttachedPosition = m_cachedTransform.position;
		}

		internal virtual void OnPostPlayerBubbleAttachToGrid(BubbleLogicEntity hitBubble)
		{
			// Reparenting keeps the world position and then zeroes local z, so the transform stays
			// where it landed while the render anchor is sent to the grid cell to move the visible
			// bubble there.
			m_cachedTransform.SetParent(m_playScene.levelTransform.bubblesObjectTr, true);
			var localPosition = m_cachedTransform.localPosition;

			localPosition.z = 0f;
			m_cachedTransform.localPosition = localPosition;
			if (m_bubbleActor != null)
			{
				m_bubbleActor.m_bubbleAnchor.m_targetPosition = m_visualPosition;
			}

			// reset the rotation, because the Actor might rotate in an unknown angle, leaves the actor facing some random direction
			transform.localRotation = Quaternion.identity;

		}

		public virtual Vector2 GetHeightBounds()
		{
			// A bubble spans one row by default, so the minimum and maximum are the same hex Y;
			// types that cover more rows can override this.
			return new Vector2(m_bubbleDef.hexPoint.Y, m_bubbleDef.hexPoint.Y);
		}

		protected virtual void OnKilledByLava()
		{
			// Each skill effect is spawned under the bubble container at the bubble's world
			// position, with z lowered by 1, before the bubble is removed. Lava and burn destroy
			// the bubble at once.
			var lava = m_playScene.prefabFactory.SpawnEntity<LavaEffectEntity> (EntityType.Type.LavaEffect);
			lava.transform.SetParent (m_playScene.levelTransform.bubblesObjectTr, false);
			var position = this.transform.position;
			position.z -= 1f;
			lava.transform.position = position;
			lava.PlayAnim ();
			m_playScene.bubbleMananger.DestroyBubble (this);

            AudioManager.Instance.PlaySound(SfxSoundType.Sfx_Skill_Burn, lava.gameObject);
        }

		protected virtual void OnKilledByIceSkill()
		{
			var iceGO = m_playScene.prefabFactory.SpawnEntity<IceSkillEffectEntity>(EntityType.Type.IceSkillEffect);
			iceGO.transform.SetParent(m_playScene.levelTransform.bubblesObjectTr, false);
			var position = this.transform.position;
			position.z -= 1f;
			iceGO.transform.position = position;
			iceGO.PlayAnimation();
			// Ice destroys the bubble only after 1 second, through timer code 2, which ends in
			// DestroyBubble(0, 0.1) from OnTimerUp.
			m_playScene.bubbleTimerManager.AddTimer(m_destroyTimerInfo, 1.0f, 2);
            AudioManager.Instance.PlaySound(SfxSoundType.Sfx_Skill_Ice, iceGO.gameObject);
        }

		protected virtual void OnKilledByBurnSkill()
		{
			var burn = m_playScene.prefabFactory.SpawnEntity<BurnSkillEffectEntity>(EntityType.Type.BurnSkillEffect);
			burn.transform.SetParent (m_playScene.levelTransform.bubblesObjectTr, false);
			var position = this.transform.position;
			position.z -= 1f;
			burn.transform.position = position;
            burn.PlayAnimation();
			m_playScene.bubbleMananger.DestroyBubble (this);

            AudioManager.Instance.PlaySound(SfxSoundType.Sfx_Skill_Burn, burn.gameObject);
        }


        public virtual void OnMoveByWindmill(Vector2 newPos, float t)
		{
			// newPos arrives in world space and is turned into the parent's local space, because
			// the anchor target is local. A t below 1 keeps the windmill flag set: t = 0.5 gives
			// true and t = 1 gives false.
			newPos = (Vector2)base.transform.parent.InverseTransformPoint(newPos);
			if (m_bubbleActor != null)
			{
				m_bubbleActor.m_bubbleAnchor.m_targetPosition = newPos;
			}
			m_isMovingByWindmill = t >= 1.0f ? false : true;
		}

		public void DestroyBubble(float disableDelay=0f, float despawnDelay=0.1f)
		{
			// Ammo and hanging bubbles are not in the grid manager's care, so they are torn down
			// here: any flight is finished, the render is hidden, and the move to None runs the
			// Ammo or Hang exit action before despawn. Every other state goes through the manager.
			if (m_currectState == BubbleState.Ammo || m_currectState == BubbleState.Hang)
			{
				var shootable = GetComponentInChildren<BubbleShootable>();
				if (shootable != null)
				{
					shootable.FinishShoot();
				}

				OnBubbleDestroy();
				TriggerState(BubbleState.None);
				Despawn(disableDelay, despawnDelay);
			}
			else
			{
				m_playScene.bubbleMananger.DestroyBubble(this);
			}
		}

		public virtual void OnAmmoOutOfRange()
		{
			// Kills with HitByWall, so OnDead runs a HitByWall death callback if one is
			// registered.
			m_killable.kill(BubbleHitType.HitByWall);
		}

		// Represents the visual part of a bubble, Render the logic entity
		public virtual void OnCreateRender()
		{
			if (m_bubbleActor != null)
			{
				Debug.LogError("OnCreateRender render has been created?");
				return;
			}

			// The render is parented at this entity's origin and linked back to it. A bubble
			// waiting in Invisible is promoted to Attached, and only an attached bubble that is
			// not yet in the render list is added to it.
			var bubbleRender = m_playScene.prefabFactory.SpawnBubbleRender(m_bubbleType);
			bubbleRender.InitBubble();
			bubbleRender.UpdateRadius(m_playScene.gameLevel.bubbleCellRadius);
			m_bubbleActor = bubbleRender;

			bubbleRender.m_cachedTransform.SetParent(m_cachedTransform, false);
			bubbleRender.m_cachedTransform.localPosition = Vector2.zero;
			m_bubbleActor.AttachLogic(this);
			if (m_currectState == BubbleState.Invisible)
			{
				TriggerState(BubbleState.Attached);
			}

			if (m_currectState == BubbleState.Attached && m_renderListNode.List == null)
			{
				// to make sure this render will invoke the animation update function
				m_playScene.bubbleMananger.AddToRenderList(this);
            }
        }

		public virtual void OnRemoveRender()
		{
			// The state drops back to Invisible while the render is still linked, so exit actions
			// still see it. The caller must ensure m_bubbleActor is not null, because it is used
			// without a check.
			if (m_currectState == BubbleState.Attached)
			{
				TriggerState(BubbleState.Invisible);
			}
			m_bubbleActor.DetachLogic();
			if (m_renderListNode.List != null)
			{
				m_playScene.bubbleMananger.RemoveFromRenderList(this);
			}
			m_bubbleActor.Despawn(0f, 0f);
			m_bubbleActor = null;
        }
        
		// reset position
		protected virtual void OnVisiblityBecameVisible()
		{
			// Only an attached bubble returns to the bubble container; the local position and
			// rotation are reset to the grid cell in every case.
			if (m_currectState == BubbleState.Attached)
			{
				m_cachedTransform.SetParent(m_playScene.levelTransform.bubblesObjectTr, false);
			}
			transform.localPosition = m_visualPosition;
			transform.localRotation = Quaternion.identity;
		}

		protected virtual void OnVisibilityBecameInvisible()
		{
			if (m_currectState == BubbleState.Attached)
			{
				// worldPositionStays is false, so the bubble keeps its local coordinates under the
				// disabled holder, and OnVisiblityBecameVisible resets them later.
				m_cachedTransform.SetParent(m_playScene.bubbleMananger.m_disableBubbleHolderTr, false);
			}
		}

		public virtual void UpdateVisibility(Visibility targetVisibility, bool removeIfNotVisible = false)
		{
			// Becoming visible creates a render if one is missing, then repositions the bubble.
			// With removeIfNotVisible and an Invisible target, the render is dropped even when the
			// bubble was already invisible.
			if (m_visibility == Visibility.Invisible && targetVisibility == Visibility.Visible)
			{
				if (m_bubbleActor == null)
				{
					OnCreateRender();
				}
				OnVisiblityBecameVisible();
				m_visibility = Visibility.Visible;
			}
			else
			{
				if (m_visibility == Visibility.Visible && targetVisibility == Visibility.Invisible)
				{
					OnVisibilityBecameInvisible();
					m_visibility = Visibility.Invisible;
				}

				if (removeIfNotVisible == true && targetVisibility == Visibility.Invisible && m_bubbleActor != null)
				{
					OnRemoveRender();
				}
			}
		}

		public virtual void NotifyNeighbor(bool remove)
		{
			// A pooled list collects the neighbors; it is cleared and returned to ListPool after
			// the loop, so neighbor callbacks must not keep it.
			var neighbors = ListPool<BubbleLogicEntity>.Get();
			m_playScene.bubbleFinder.GetNeighborItem(this, neighbors, true, true);
			for (int i = 0; i < neighbors.Count; ++i)
			{
				var neighbor = neighbors[i];
				if (remove == false)
				{
					neighbor.OnAddNeighbor(this);
				}
				else
				{
					neighbor.OnRemoveNeighbor(this);
				}
			}
            neighbors.Clear();
            ListPool<BubbleLogicEntity>.Release(neighbors);
		}

		public virtual void OnSpawnReason(BubbleSpawnReason reasonType)
		{
			m_spawnReason = reasonType;
		}

		public virtual void OnHitLevelBottom()
		{
			// Kills with Any, so both lookups in OnDead resolve to the Any handler, and with none
			// registered the bubble is destroyed.
			_killable.kill(BubbleHitType.Any);
		}

		public virtual void OnSpecialBubbleTopRow() { }
		public virtual void OnMatch() { }
		public virtual void OnAttachedToPanda() { }

		public override string ToString()
		{
			// The id shown is the hash of m_bubbleDef, the same value GetHashCode returns.
			return string.Format("id={0}, typecolor={1}, isSpawn={2}, Health={3}, attached={4}", m_bubbleDef.GetHashCode(), m_typeColor.ToString(), IsSpawn, m_health, m_isAttachedToGrid);
		}

		public override int GetHashCode()
		{
			// m_bubbleDef is created once in Awake, so the hash stays the same across pooled reuse
			// of this component.
			return m_bubbleDef.GetHashCode();
		}
	}
}
