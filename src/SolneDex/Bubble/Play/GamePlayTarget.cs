using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// What the level asks for: the animals or ghosts to drop (RESCUE) or the diamonds to collect
    /// (COLLECTION). A level with a target of 0 has none to reach this way.
    /// </summary>
    public class GamePlayTarget : MonoBehaviour
    {
        public int m_targetCount;
        public int m_dropCount;

        public bool isTargetAcquired
        {
            get { return m_targetCount > 0 && m_dropCount >= m_targetCount; }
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
