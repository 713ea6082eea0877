/*
 * A regular bubble that can take a random colour from the random bubble manager and play a
 * colour-change animation when a render is attached. It holds a linked-list node of itself so the
 * bubble tracker can list it while it is visible, adding it after the base visible handling and
 * removing it before the base invisible handling.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
    public class ChameleonBubbleLogic : RegularBubbleLogic
    {
        public override BubbleType.Type m_bubbleType
        {
            get { return BubbleType.Type.ChameleonBubble; }
        }

        protected override void Awake()
        {
            base.Awake();
            // The node is made once in Awake and holds this logic as its value.
            m_chameleonListNode = new LinkedListNode<ChameleonBubbleLogic>(this);
        }

        public void RandomColor()
        {
            // Only Attr 0 changes colour; any other value keeps the current one.
            if (Attr != 0)
            {
                return;
            }
            //Change the color
            m_bubbleColor = m_playScene.randomBubbleManager.getRandomColor();

            //Show bubble
            if (m_bubbleActor != null)
            {
                // The render is expected to be a ChameleonBubbleRender to play the animation.
                var chameleonBubble = m_bubbleActor as ChameleonBubbleRender;
                chameleonBubble.PlayColorChangeAnim();
            }
        }

        #region LinkList Node

        public LinkedListNode<ChameleonBubbleLogic> m_chameleonListNode;

        protected override void OnVisiblityBecameVisible()
        {
            base.OnVisiblityBecameVisible();
            m_playScene.bubbleTracker.AddChemeleonBubble(this);
        }

        protected override void OnVisibilityBecameInvisible()
        {
            m_playScene.bubbleTracker.RemoveChemeleonBubble(this);
            base.OnVisibilityBecameInvisible();
        }


        #endregion
    }
}
