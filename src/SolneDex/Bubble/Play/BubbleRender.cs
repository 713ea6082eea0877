/*
 * The abstract visual side of a bubble, bound to one BubbleLogicEntity at a time. InitBubble
 * resets scale, flag, a fresh id and the anchor, then runs the setup and late-init hooks in that
 * order. AttachLogic binds a logic and pushes its visual position to the anchor and its colour to
 * OnSetColor; DetachLogic must run before Despawn, which refuses while a logic is attached. Tick
 * resets the logic's rotation in wheel mode and advances the anchor, and two helpers spawn cloud
 * or ice particles with sound at the logic's position.
 */
using System;
using UnityEngine;
using SolneDex.Core;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
    public abstract class BubbleRender : EntityBase
    {
        /// <summary>
        /// Reset to 0 on every init and not serialized by Unity.
        /// </summary>
        [NonSerialized]
        public uint m_flag;
        private GamePlayScene _playScene;
        protected BubbleLogicEntity _logicDef;
        private int _bubbleId;

        [SerializeField]
        private Transform _cachedTransform;
        /// <summary>
        /// A fresh ObjectID number on every init; GetHashCode returns it, so the hash changes when
        /// the render is initialized again.
        /// </summary>
        private int id;

        public abstract BubbleType.Type bubbleType { get; }
        public GamePlayScene m_playScene { get { return _playScene; } }
        public BubbleLogicEntity m_logicDef { get { return _logicDef; } }
        internal BubbleItem m_itemInfo { get { return m_logicDef.m_bubbleDef; } }
        public int m_bubbleId
        {
            get
            {
                // Uses the GameObject's instance id rather than the id field, so it stays the same
                // across re-inits.
                return gameObject.GetInstanceID();
            }
        }
        public virtual BubbleColor.Color bubbleColor
        {
            get { return _logicDef.m_bubbleColor; }
        }
        public virtual BubbleTypeColor typeColor
        {
            get { return _logicDef.m_typeColor; }
        }
        public Transform m_cachedTransform { get { return _cachedTransform; } }
        [SerializeField]
        private BubbleAnchor _bubbleAnchor;
        public BubbleAnchor m_bubbleAnchor { get { return _bubbleAnchor; } }

        /// <summary>
        /// Set true on the first InitBubbleFunc and not reset anywhere in this class.
        /// </summary>
        public bool IsEventSetup { get; protected set; }
        [SerializeField]
        protected GameObject rootObject;
        public GameObject RootObject { get { return rootObject; } }

        [SerializeField]
        private GameObject _mainColliderGO;
        public GameObject m_mainColliderGO { get { return _mainColliderGO; } }


        protected BubbleRender()
        {
        }

        public abstract Bounds GetBounds();

        public override EntityType.Type entityType
        {
            get { return EntityType.Type.BubbleRender; }
        }

        protected override void Awake()
        {
            base.Awake();

        }

        public virtual void InitBubbleFunc()
        {
            _playScene = GamePlayScene.Instance;

            // The hooks run early-init, setup, late-init in that order, after the play scene is
            // cached for them.
            OnBubbleEarlytInit();
            OnBubbleSetup();
            OnBubbleLateInit();

            if (!IsEventSetup)
            {
                IsEventSetup = true;
            }
        }

        public virtual void OnBubbleDestroy()
        {
        }

        protected virtual void OnBubbleSetup()
        {

        }

        protected virtual void OnBubbleEarlytInit()//用于bubble被Recycle之前调用，以执行初始化
        {
            transform.localScale = Vector3.one;
            m_flag = 0;

            id = ObjectID.nextNumber;

            m_bubbleAnchor.Reset();
        }

        protected virtual void OnBubbleLateInit()//用于bubble被Recycle之后调用，以执行初始化
        {
        }

        public void InitBubble()
        {
            InitBubbleFunc();
        }

        /// <summary>
        /// 将logic绑定到bubble上
        /// </summary>
        internal void AttachLogic(BubbleLogicEntity logic)
        {
            // The logic must be stored before OnAttachLogic runs, since that hook reads m_itemInfo
            // and m_logicDef through it.
            _logicDef = logic;
            OnAttachLogic();
        }

        public virtual bool DetachLogic()
        {
            // OnDetachLogic runs while the logic is still set, so overrides can still read it.
            OnDetachLogic();

            _logicDef = null;
            return true;
        }



        protected virtual void OnAttachLogic()
        {
            OnGridPositionChanged();
            OnSetColor(m_itemInfo.m_bubbleLogic.m_bubbleColor);
        }

        protected virtual void OnDetachLogic()
        {
        }

        public override int GetHashCode()
        {
            return id;
        }

        public float m_bubbleRadius { get; protected set; }

        public virtual void UpdateRadius(float bubbleRadius)
        {
        }

        /// <summary>
        /// While a logic is attached it logs an error and returns false; otherwise 0.01 seconds is
        /// added to the despawn time, e.g. 0 becomes 0.01.
        /// </summary>
        public override bool Despawn(float disableTime = 0, float despawnTime = 0)
        {
            if (m_logicDef != null)
            {
                Debug.LogError("logic not detach");
                return false;
            }
            return base.Despawn(disableTime, despawnTime + 0.01f);
        }

        public virtual void OnGridPositionChanged()
        {
            // The anchor's target follows the logic's visual position; m_bubbleAnchor.Tick
            // advances it later.
            _bubbleAnchor.m_targetPosition = _logicDef.m_visualPosition;
        }

        public virtual void OnSetColor(BubbleColor.Color color)
        { }

        internal virtual void OnColorChange(BubbleColor.Color oldColor, BubbleColor.Color newColor)
        {
        }

        public virtual void UpdateRotation()
        {
            // Resets the logic's transform, not the render's, to no rotation; Tick calls this only
            // in wheel mode.
            _logicDef.transform.rotation = Quaternion.identity;
        }

        public virtual void Tick(float dt)
        {
            var isWheelMode = m_playScene.gameMode.mode == LevelDefinition.GameMode.WHEEL;
            if (isWheelMode)
            {
                UpdateRotation();
            }

            m_bubbleAnchor.Tick(dt);
        }

        public virtual void UpdateLayer(int layer)
        {
            if (_mainColliderGO != null)
            {
                _mainColliderGO.layer = layer;
            }
        }

        private void OnDrawGizmosSelected()
        {
            if (m_logicDef == null)
                return;
            Gizmos.color = Color.red;
        }

        public virtual void PlayParticleCloudExplode()
        {
            ParticleEntity go = m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Cloud_Explode);
            go.transform.SetParent(m_playScene.levelTransform.particleRoot.transform, false);
            var pos = m_logicDef.transform.localPosition;
            // The particle sits two units lower on z than the logic's local position, and the
            // sound is played on the particle's object.
            go.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - 2f);
            go.Despawn(2f, 0f);
            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Destroy_Cloud, go.gameObject);
        }

        public virtual void PlayParticleIceBreak()
        {
            ParticleEntity go = m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Ice_Break);
            go.transform.SetParent(m_playScene.levelTransform.particleRoot.transform, false);
            var pos = m_logicDef.transform.localPosition;
            go.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - 2f);
            go.Despawn(2f, 0f);
            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Ice_Break, go.gameObject);
        }
    }
}
