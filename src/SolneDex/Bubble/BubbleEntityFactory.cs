using System.Collections.Generic;
using SolneDex.Bubble.Play;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Pool of the scene's entities. Spawning reuses a free instance of the type or instantiates the
    /// prefab of that type. A despawn request first waits disableTime, then deactivates the object,
    /// then waits despawnTime more before the entity returns to the pool. Requests are never handled
    /// in the frame they are made.
    /// </summary>
    public class BubbleEntityFactory : MonoBehaviour
    {
        // The prefabs of the scene, one per entityType.
        [SerializeField]
        private List<EntityBase> _prefabs = new List<EntityBase>();

        private readonly Dictionary<EntityType.Type, Stack<EntityBase>> _pools = new Dictionary<EntityType.Type, Stack<EntityBase>>();
        // Bubble renders and bubble logics share one entity type each, so they are pooled by bubble type.
        private readonly Dictionary<BubbleType.Type, Stack<EntityBase>> _renderPools = new Dictionary<BubbleType.Type, Stack<EntityBase>>();
        private readonly Dictionary<BubbleType.Type, Stack<EntityBase>> _logicPools = new Dictionary<BubbleType.Type, Stack<EntityBase>>();
        private readonly LinkedList<EntityBase> _disableList = new LinkedList<EntityBase>();
        private readonly LinkedList<EntityBase> _despawnList = new LinkedList<EntityBase>();

        public static BubbleEntityFactory Instance
        {
            get { return SingletonMonoBehavior<BubbleEntityFactory>.Instance; }
        }

        public T SpawnEntity<T>(EntityType.Type type) where T : EntityBase
        {
            return Spawn(_pools, type, p => p.entityType == type, type.ToString()) as T;
        }

        /// <summary>
        /// The render of the bubble type, from the render prefab of that type.
        /// </summary>
        public BubbleRender SpawnBubbleRender(BubbleType.Type type)
        {
            return Spawn(_renderPools, type, p => p is BubbleRender && ((BubbleRender)p).bubbleType == type, "render " + type) as BubbleRender;
        }

        /// <summary>
        /// The logic of the bubble type, from the logic prefab of that type.
        /// </summary>
        public BubbleLogicEntity SpawnBubbleLogic(BubbleType.Type type)
        {
            return Spawn(_logicPools, type, p => p is BubbleLogicEntity && ((BubbleLogicEntity)p).m_bubbleType == type, "logic " + type) as BubbleLogicEntity;
        }

        private EntityBase Spawn<K>(Dictionary<K, Stack<EntityBase>> pools, K key, System.Predicate<EntityBase> isPrefab, string name)
        {
            EntityBase entity = null;
            Stack<EntityBase> pool;
            // Pooled instances destroyed with a parent are skipped.
            if (pools.TryGetValue(key, out pool))
            {
                while (entity == null && pool.Count > 0)
                    entity = pool.Pop();
            }
            if (entity == null)
            {
                EntityBase prefab = _prefabs.Find(p => p != null && isPrefab(p));
                if (prefab == null)
                {
                    Debug.LogError("No prefab for entity type " + name);
                    return null;
                }
                entity = Instantiate(prefab, transform);
            }
            entity.gameObject.SetActive(true);
            entity.OnSpawn();
            return entity;
        }

        /// <summary>
        /// Returns false when the entity already waits for its despawn or is back in the pool, so only the
        /// first request counts.
        /// </summary>
        public bool DespawnEntity(EntityBase entity, float disableTime, float despawnTime)
        {
            EntityBase.DespawnInfo info = entity.despawnInfo;
            if (info.m_willBeDespawn || !entity.IsSpawn)
                return false;

            info.m_willBeDespawn = true;
            info.m_requestFrame = Time.frameCount;
            info.m_disableTime = Time.time + disableTime;
            info.m_despawnTime = info.m_disableTime + despawnTime;
            _disableList.AddLast(info.m_disableNode);
            return true;
        }

        /// <summary>
        /// Entities that still wait to be disabled or returned to the pool.
        /// </summary>
        public int GetDespawnCount()
        {
            return _disableList.Count + _despawnList.Count;
        }

        private Stack<EntityBase> PoolOf(EntityBase entity)
        {
            Stack<EntityBase> pool;
            if (entity is BubbleRender)
            {
                BubbleType.Type type = ((BubbleRender)entity).bubbleType;
                if (!_renderPools.TryGetValue(type, out pool))
                    _renderPools[type] = pool = new Stack<EntityBase>();
            }
            else if (entity is BubbleLogicEntity)
            {
                BubbleType.Type type = ((BubbleLogicEntity)entity).m_bubbleType;
                if (!_logicPools.TryGetValue(type, out pool))
                    _logicPools[type] = pool = new Stack<EntityBase>();
            }
            else if (!_pools.TryGetValue(entity.entityType, out pool))
            {
                _pools[entity.entityType] = pool = new Stack<EntityBase>();
            }
            return pool;
        }

        void Update()
        {
            float now = Time.time;
            for (LinkedListNode<EntityBase> node = _disableList.First, next; node != null; node = next)
            {
                next = node.Next;
                EntityBase.DespawnInfo info = node.Value.despawnInfo;
                if (info.m_requestFrame == Time.frameCount || now < info.m_disableTime)
                    continue;
                _disableList.Remove(node);
                if (node.Value != null)
                    node.Value.gameObject.SetActive(false);
                _despawnList.AddLast(info.m_despawnNode);
            }

            for (LinkedListNode<EntityBase> node = _despawnList.First, next; node != null; node = next)
            {
                next = node.Next;
                EntityBase entity = node.Value;
                if (now < entity.despawnInfo.m_despawnTime)
                    continue;
                _despawnList.Remove(node);
                entity.despawnInfo.m_willBeDespawn = false;
                if (entity == null)
                    continue;
                // Free instances are kept under the factory, out of the objects they were used in.
                entity.transform.SetParent(transform, false);
                entity.OnDespawn();
                PoolOf(entity).Push(entity);
            }
        }
    }
}
