using DG.Tweening;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Moves the bubbles object up and down so the level's lowest row stays within
    /// _maxVisibleRows of the roof's place at the top of the play area; the roof never comes
    /// below that place (roofLimitedHeight). A move shows the rows that come into the play area
    /// and hides those that leave it.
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
            var level = PlayScene.gameLevel;
            roofLimitedHeight = level.m_playArea.yMax - level.cellRadius;
            var pos = BubblesObject.position;
            BubblesObject.position = new Vector3(pos.x, roofLimitedHeight, pos.z);
        }

        float TargetHeight()
        {
            var level = PlayScene.gameLevel;
            float rowHeight = Mathf.Sqrt(3f) * level.cellRadius;
            int lowestRow = level.levelData.gridList.RowCount - 1;
            float lowestAllowed = roofLimitedHeight - (_maxVisibleRows - 1) * rowHeight;
            return Mathf.Max(roofLimitedHeight, lowestAllowed + lowestRow * rowHeight);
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
            if (Mathf.Abs(tr.position.y - height) < 0.001f)
            {
                PlayScene.bubbleMananger.UpdateVisibleRows();
                return;
            }
            isScrolling = true;
            tr.DOKill();
            tr.DOMove(new Vector3(tr.position.x, height, tr.position.z), _scrollSpeed).SetSpeedBased().OnComplete(() =>
            {
                isScrolling = false;
                PlayScene.bubbleMananger.UpdateVisibleRows();
            });
        }
    }
}
