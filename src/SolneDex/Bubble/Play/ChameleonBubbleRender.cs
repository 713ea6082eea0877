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
        /// A short swell of the bubble when it takes its new colour.
        /// </summary>
        public void PlayColorChangeAnim()
        {
            var root = rootObject.transform;
            root.DOKill();
            Vector3 scale = root.localScale;
            DOTween.Sequence().Append(root.DOScale(scale * 1.2f, 0.15f)).Append(root.DOScale(scale, 0.15f));
        }
    }
}
