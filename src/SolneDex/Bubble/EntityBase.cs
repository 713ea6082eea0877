/*
 * Base of pooled game entities: spawning resets state and bumps InstanceNum, despawning is handed
 * to the BubbleEntityFactory singleton, and a reference count plus DespawnInfo carry the
 * bookkeeping between spawn and removal. Subclasses that override Awake must call base.Awake so
 * the count is zeroed and DespawnInfo exists.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble
{
    public abstract class EntityBase : MonoBehaviour
    {
        public class DespawnInfo
        {
            public bool m_willBeDespawn;
            public int m_requestFrame;
            public float m_disableTime;
            public float m_despawnTime;

            /// <summary>
            /// Each node holds this entity as its value; a LinkedListNode can sit in only one list
            /// at a time, so disable and despawn scheduling get separate nodes, created once and
            /// reused.
            /// </summary>
            public LinkedListNode<EntityBase> m_disableNode;
            public LinkedListNode<EntityBase> m_despawnNode;
        }

		public abstract EntityType.Type entityType{ get; }

        public int m_referenceCount { get; protected set; }
        public void IncreaseRef()
        {
            m_referenceCount++;
        }

        public void DecreaseRef()
        {
            m_referenceCount--;
            if (m_referenceCount < 0)
            {
                Debug.LogError("fatal error");
            }
        }

        public bool IsSpawn { get; protected set; }
        public int InstanceNum { get; protected set; }
        public DespawnInfo despawnInfo { get; set; }

        public virtual bool Despawn(float disableTime = 0.0f, float despawnTime = 0.0f)
        {

            BubbleEntityFactory factory = SingletonMonoBehavior<BubbleEntityFactory>.Instance;

            return factory.DespawnEntity(this, disableTime, despawnTime);
        }

        public virtual void Reset()
        {

        }

        public virtual void OnSpawn()
        {
            Reset();
            IsSpawn = true;
            InstanceNum++;
            // Spawning expects every earlier holder to have released its reference; a nonzero
            // count is logged, not corrected.
            if (m_referenceCount != 0)
            {
                Debug.LogError("error");
            }
        }

        public virtual void OnDespawn()
        {
            IsSpawn = false;
        }

        private void CreateSpawnInfo()
        {
            if (despawnInfo == null)
            {
                despawnInfo = new DespawnInfo();
                despawnInfo.m_despawnNode = new LinkedListNode<EntityBase>(this);
                despawnInfo.m_disableNode = new LinkedListNode<EntityBase>(this);
            }
        }

        protected virtual void Awake()
        {
            m_referenceCount = 0;
            CreateSpawnInfo();
        }
    }
}
