using DG.Tweening;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Moves the bubbles object up so the level's lowest row stays within _maxVisibleRows of the
    /// roof's place at the top of the play area (roofLimitedHeight); the roof never comes below
    /// that place. A move shows the rows that come into the play area and hides those that leave
    /// it.
    /// </summary>
    public class LevelScroll : MonoBehaviour
    {
        [SerializeField]
        private int _maxVisibleRows = 11;
        [SerializeField]
        private float _scrollSpeed = 4f;

        public bool isScrolling;
        public float roofLimitedHeight;

        GamePlayScene PlayScene
        {
            get { return GamePlayScene.Instance; }
        }

        Transform BubblesObject
        {
            get { return PlayScene.levelTransform.bubblesObjectTr; }
        }

        /// <summary>
        /// Puts the roof at the top of the play area.
        /// </summary>
        internal void SetupScroll()
        {
            roofLimitedHeight = PlayScene.gameLevel.RoofHeightInBubbleObject;
            var pos = BubblesObject.localPosition;
            BubblesObject.localPosition = new Vector3(pos.x, 0f, pos.z);
        }

        float TargetHeight()
        {
            var level = PlayScene.gameLevel;
            int lowestRow = level.levelData.gridList.RowCount - 1;
            return Mathf.Max(0f, (lowestRow - (_maxVisibleRows - 1)) * level.RowHeight);
        }

        /// <summary>
        /// At the start the level is shown from its top rows down to where play starts.
        /// </summary>
        public void ScrollLevelOnGameStart()
        {
            ScrollTo(TargetHeight());
        }

        public void UpdateScroll()
        {
            ScrollTo(TargetHeight());
        }

        void ScrollTo(float height)
        {
            var tr = BubblesObject;
            if (Mathf.Abs(tr.localPosition.y - height) < 0.001f)
            {
                PlayScene.bubbleMananger.UpdateVisibleRows();
                return;
            }
            isScrolling = true;
            tr.DOKill();
            tr.DOLocalMove(new Vector3(tr.localPosition.x, height, tr.localPosition.z), _scrollSpeed).SetSpeedBased().OnComplete(() =>
            {
                isScrolling = false;
                PlayScene.bubbleMananger.UpdateVisibleRows();
            });
        }
    }
}
