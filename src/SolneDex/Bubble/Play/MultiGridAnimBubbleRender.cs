using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// An animal in the grid, over one or more cells: the bubble round it shows while it is held,
    /// and it plays its saved animation when rescued.
    /// </summary>
    public class MultiGridAnimBubbleRender : TroubledBaseBubbleRender
    {
        [SerializeField]
        private BubbleType.Type _bubbleType;
        [SerializeField]
        private GameObject _gridBubble;
        [SerializeField]
        private Animation _savedAnim;

        public override BubbleType.Type bubbleType
        {
            get { return _bubbleType; }
        }

        public bool ShowGridBubble
        {
            get { return _gridBubble.activeSelf; }
            set { _gridBubble.SetActive(value); }
        }

        protected override void OnBubbleEarlytInit()
        {
            base.OnBubbleEarlytInit();
            _gridBubble.SetActive(true);
        }

        public void PlaySavedAnim()
        {
            _savedAnim.Play();
        }
    }
}
