using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// What the level asks for: the animals or ghosts to drop (RESCUE) or the diamonds to collect
    /// (COLLECTION). A level with a target of 0 is won by clearing the board: no row holds a bubble.
    /// </summary>
    public class GamePlayTarget : MonoBehaviour
    {
        public int m_targetCount;
        public int m_dropCount;

        public bool isTargetAcquired
        {
            get
            {
                if (m_targetCount > 0)
                    return m_dropCount >= m_targetCount;
                var gridList = GamePlayScene.Instance.gameLevel.levelData.gridList;
                return gridList.RowCount == 0 || (gridList.RowCount == 1 && gridList.FirstRow.Count == 0);
            }
        }

        public virtual void SetTarget(int count)
        {
            m_targetCount = count;
            m_dropCount = 0;
        }

        public void OnDropToTarget()
        {
            m_dropCount++;
        }
    }
}
