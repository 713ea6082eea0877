using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Points at one booster: the item is lifted above the rest of the bar until the tutorial stops,
    /// which a tap on any item does (PlaySceneInventory.HideTutorial).
    /// </summary>
    public class InventoryTutorial : BaseTutorial
    {
        [SerializeField]
        private InventoryItemType.Name _itemType;

        public override TutorialType Type
        {
            get { return TutorialType.Inventory; }
        }

        public override void ShowTutorial()
        {
            base.ShowTutorial();
            GamePlayScene.Instance.inventoryBar.HighlightItem(_itemType, true);
        }

        public override void StopTutorial()
        {
            if (m_running)
            {
                GamePlayScene.Instance.inventoryBar.HighlightItem(_itemType, false);
                gameObject.SetActive(false);
            }
            base.StopTutorial();
        }
    }
}
