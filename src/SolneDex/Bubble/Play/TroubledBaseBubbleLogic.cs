/*
 * Base logic for bubbles that can carry Cloud and Ice attributes. The bubble stays in the bubble
 * tracker's ice list while it is iced, attached and visible, and the render refreshes when
 * attributes change while the bubble is visible. Attributes come off one layer at a time, cloud
 * before ice. A neighbour removed by rainbow or match-3 strips a layer, and so does entering the
 * hang state. An attaching player bubble clears only the cloud, after a three-frame delay.
 */
using System.Collections;
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{

    public abstract class TroubledBaseBubbleLogic : BubbleLogicEntity
    {
        protected TroubledBaseBubbleLogic()
        {
            
        }
        
        /// <summary>
        /// Both TryAddToIceBubbleList and TryRemoveIceBubbleList test this for null, so a non-null
        /// node is treated as membership in the tracker's ice list.
        /// </summary>
        public LinkedListNode<TroubledBaseBubbleLogic> IceListNode { get; set; }

        protected override void OnVisiblityBecameVisible()
        {
            base.OnVisiblityBecameVisible();
            // Becoming visible re-adds the bubble only when it is iced. Becoming invisible always
            // calls removal, which does nothing when the node is null.
            if (HasAttrFlag(BubbleAttrFlag.Ice))
            {
                TryAddToIceBubbleList();
            }
        }

        protected override void OnVisibilityBecameInvisible()
        {
            base.OnVisibilityBecameInvisible();
            
            TryRemoveIceBubbleList(); 
        }

        /// <summary>
        /// Waits three frames, then checks the Cloud flag again, since the cloud may have been
        /// removed by another path meanwhile.
        /// </summary>
        IEnumerator _OnHitByPlayerBubble(BubbleLogicEntity bubble) {
            yield return null;
            yield return null;
            yield return null;
            
            if (HasAttrFlag (BubbleAttrFlag.Cloud))
            {
                this.RemoveAttr(BubbleAttrType.Cloud);
            }
        }

        public override void OnAttrOn(BubbleAttrType type)
        {
            base.OnAttrOn(type);
            // Ice is registered before the visibility check, but TryAddToIceBubbleList still
            // requires IsAttachedAndVisible.
            if (type == BubbleAttrType.Ice)
            {
                TryAddToIceBubbleList();
            }

            if (m_visibility == Visibility.Invisible)
            {
                return;
            }
			
            TroubledBaseBubbleRender render = m_bubbleActor as TroubledBaseBubbleRender;
            render.UpdateRender();
        }

        public override void OnAttrOff(BubbleAttrType type)
        {
            base.OnAttrOff(type);

            if (m_visibility == Visibility.Invisible)
            {
                return;
            }

            TroubledBaseBubbleRender render = m_bubbleActor as TroubledBaseBubbleRender;
            if(type == BubbleAttrType.Cloud)
            {
                render.PlayParticleCloudExplode();
            }
            else if (type == BubbleAttrType.Ice)
            {
                render.PlayParticleIceBreak();
                // Removal happens here only while visible. An invisible bubble is never added,
                // because adding needs IsAttachedAndVisible, and it is removed when it becomes
                // invisible.
                TryRemoveIceBubbleList();
            }
            render.UpdateRender();
        }

        public override void OnPlayerBubbleAttached(BubbleLogicEntity bubble)
        {

            if (m_visibility == Visibility.Invisible)
            {
                return;
            }

            // Attr of 0 means there is no attribute to strip, so no coroutine is started.
            if (Attr == 0)
            {
                return;
            }

			m_bubbleActor.StopCoroutine(_OnHitByPlayerBubble(bubble));
			m_bubbleActor.StartCoroutine(_OnHitByPlayerBubble(bubble));
        }

        public override void OnRemoveNeighbor(BubbleLogicEntity other)
        {
            base.OnRemoveNeighbor(other);
            if (Attr == 0) { return; }
            if (IsAttachedAndVisible == false) {
                return;
            }
            // Only rainbow or match-3 removal of a neighbour strips a layer. A bubble with both
            // Cloud and Ice loses the cloud to the first such neighbour and the ice to the next.
            switch (other.m_killable.killedReason) {
				case BubbleHitType.HitByRainbow:
				case BubbleHitType.HitByMatch3:
                {
                    if (HasAttrFlag (BubbleAttrFlag.Cloud)) {
                        this.RemoveAttr(BubbleAttrType.Cloud);
                    } else if (HasAttrFlag (BubbleAttrFlag.Ice)) {
                        this.RemoveAttr(BubbleAttrType.Ice);
                    }
                }
                break;
                default:
                break;
            }
        }

        protected override void Hang_OnEnter() {
            // Strips one layer, cloud first, before the base hang handling runs.
            if (HasAttrFlag(BubbleAttrFlag.Cloud)) {
                this.RemoveAttr(BubbleAttrType.Cloud);
            } else if (HasAttrFlag(BubbleAttrFlag.Ice)) {
                this.RemoveAttr(BubbleAttrType.Ice);
            }
            base.Hang_OnEnter();
        }

        protected virtual void TryAddToIceBubbleList()
        {
            if(IsAttachedAndVisible)
            {
                // Guards against adding the same bubble to the tracker twice.
                if (this.IceListNode != null)
                {
                    return;
                }

                m_playScene.bubbleTracker.AddIceBubble(this);
            }
        }

        protected virtual void TryRemoveIceBubbleList()
        {
            if (this.IceListNode == null)
            {
                return;
            }

            m_playScene.bubbleTracker.RemoveIceBubble(this);
        }
    }
}
