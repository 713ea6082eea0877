/*
 * A collider proxy that reports itself as a bubble render entity. It exposes its owning entity
 * cast to BubbleRender, which is null when the entity is another type.
 */
using UnityEngine;
using SolneDex.Bubble.Play;

namespace SolneDex.Bubble.Play
{
    public class BubbleColliderProxy : EntityColliderProxy
    {
        public override EntityType.Type entityType
        {
            get
            {
                return EntityType.Type.BubbleRender;
            }
        }

        public BubbleRender bubbleRender
        {
            get
            {
                return Entity as BubbleRender;
            }
        }
    }
}
