using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The label under the turret showing how many shots are left.
    /// </summary>
    public class UIBubbleQueueCount : MonoBehaviour
    {
        [SerializeField]
        private Text _countText;

        public int m_count { get; private set; }

        public void UpdateCount(int count)
        {
            m_count = count;
            _countText.text = count.ToString();
        }
    }
}
