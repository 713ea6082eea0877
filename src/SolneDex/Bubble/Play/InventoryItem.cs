using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// One booster on the inventory bar: shows how many the player holds, and its lock while blocked.
    /// A tap on it goes to the bar.
    /// </summary>
    public class InventoryItem : MonoBehaviour
    {
        public InventoryItemType.Name type;
        public bool m_blocked;

        [SerializeField]
        private Text _countText;
        [SerializeField]
        private GameObject _blockedMask;

        public void SetBlock(bool blocked)
        {
            m_blocked = blocked;
            _blockedMask.SetActive(blocked);
        }

        public void UpdateState()
        {
            _countText.text = UserProfileManager.Instance.GetPlayer().m_inventory.GetItemCount(type).ToString();
        }

        public void OnClick()
        {
            GamePlayScene.Instance.inventoryBar.OnInventoryItemClick(this);
        }
    }
}
