using DG.Tweening;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class ChameleonBubbleRender : RegularBubbleRender
    {
        public override BubbleType.Type bubbleType
        {
            get { return BubbleType.Type.ChameleonBubble; }
        }

        /// <summary>
        /// Shows the logic's new colour with a short swell of the bubble.
        /// </summary>
        public void PlayColorChangeAnim()
        {
            OnSetColor(bubbleColor);
            var root = rootObject.transform;
            root.DOKill();
            Vector3 scale = root.localScale;
            DOTween.Sequence().Append(root.DOScale(scale * 1.2f, 0.15f)).Append(root.DOScale(scale, 0.15f));
        }
    }
}
