using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Put on a collider's object so a hit can be traced back to its entity. The entity is the one
    /// set on the proxy, else the nearest one on this object or above it.
    /// </summary>
    public abstract class EntityColliderProxy : MonoBehaviour
    {
        protected EntityBase _Entity;

        public abstract EntityType.Type entityType { get; }

        public EntityBase Entity
        {
            get
            {
                if (_Entity == null)
                    _Entity = GetComponentInParent<EntityBase>();
                return _Entity;
            }
        }
    }
}
