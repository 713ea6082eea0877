/*
 * Registers the windmill bubble with the play scene's tracker while it is visible and removes it
 * when it is hidden.
 */
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The windmill bubble. While it is shown, the tracker keeps it in its windmill list.
    /// </summary>
    public class WindMillBubbleLogic : BubbleLogicEntity
    {
        public LinkedListNode<WindMillBubbleLogic> m_windmillListNode;

        public override BubbleType.Type m_bubbleType
        {
            get { return BubbleType.Type.WindMillBubble; }
        }

        protected override void Awake()
        {
            base.Awake();
            // One node per bubble, made once and holding this bubble, so it can join and leave a
            // linked list without a new node each time.
            m_windmillListNode = new LinkedListNode<WindMillBubbleLogic>(this);
        }

        protected override void OnVisiblityBecameVisible()
        {
            base.OnVisiblityBecameVisible();
            m_playScene.bubbleTracker.AddWinmillBubble(this);
        }

        protected override void OnVisibilityBecameInvisible()
        {
            // Removed before the base hides it, mirroring the add that comes after the base shows
            // it.
            m_playScene.bubbleTracker.RemoveWindmillBubble(this);
            base.OnVisibilityBecameInvisible();
        }
    }
}
