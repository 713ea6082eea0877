/*
 * Trigger that removes any entity whose collider enters it. Bubble renders are destroyed through
 * their logic's DestroyBubble, and all other entities are despawned. Colliders lacking a proxy or
 * an entity are logged and ignored.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class CollectEscapeBubble : MonoBehaviour
    {
        public CollectEscapeBubble()
        {
        }

        void Start()
        {

        }

        void OnTriggerEnter2D(Collider2D other)
        {
            Debug.LogError ("CollectEscapeBubble");
            // The entity is found through the collider's proxy component, not the collider's own
            // object.
            EntityColliderProxy proxy = other.GetComponent<EntityColliderProxy> ();
            if (proxy == null) {
                Debug.LogError ("No EntityColliderProxy");
                return;
            }
            EntityBase entity = proxy.Entity;
            if (entity == null) {
                Debug.LogError ("No Entity" + proxy);
                return;
            }
            if (entity.entityType == EntityType.Type.BubbleRender) {
                BubbleRender bubbleEntity = entity as BubbleRender;
                bubbleEntity.m_logicDef.DestroyBubble (0.0f, 0.1f);
            } else {
                entity.Despawn (0.0f, 0.0f);
            }
        }
    }
}
