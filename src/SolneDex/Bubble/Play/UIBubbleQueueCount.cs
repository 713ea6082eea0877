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

        public void UpdateCount(int count)
        {
            _countText.text = count.ToString();
        }
    }
}
