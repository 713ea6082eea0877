/*
 * Drives the in-game item bar: slots are gathered once in Awake from InventoryItem children, and a
 * click either opens a replenishment dialog when the count is zero or publishes
 * OnPlayerClickInventoryItemEvent. Consume events deduct one item, report prop use to analytics
 * and refresh every slot. OnFinishSetup subscribes to the event bus and to the player inventory's
 * count-change event, which OnGameExit unsubscribes. HighlightItem lifts one item out of its slot
 * into a highlight root and puts it back, remembering the slot in _curHighlightSlot, so show and
 * hide calls must alternate.
 */
#define UNITY_ANALYTICS
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Fabric.Answers;
using SolneDex.Bubble.Dialog;

namespace SolneDex.Bubble.Play
{

    public class PlaySceneInventory : BaseGameService
    {

        [SerializeField]
        private CanvasGroup canvasGroup;

        private PlayerProfile _player;
        /// <summary>
        /// Parent GameObjects of each InventoryItem, in child order; filled once in Awake and
        /// reused for refreshes and highlight lookups.
        /// </summary>
        private List<GameObject> _slotsList = new List<GameObject>();

        [SerializeField]
        private GameObject _highlightRoot;
        [SerializeField]
        private Canvas _thisCanvas;

        /// <summary>
        /// Slot the highlighted item was taken from; non-null only while an item sits under
        /// _highlightRoot.
        /// </summary>
        private GameObject _curHighlightSlot;

        void Awake()
        {
            CollectInventoryItem();
        }

        private void CollectInventoryItem()
        {
            InventoryItem[] items = GetComponentsInChildren<InventoryItem>();
            foreach (var item in items)
            {
                // Stores the parent rather than the item, so a highlighted item can later be
                // returned to its own slot.
                _slotsList.Add(item.transform.parent.gameObject);
            }
        }

        public void ShowReplenishment(InventoryItemType.Name type)
        {
            ReplenishmentPropsInfoList info = ResourceManager.Instance.getSalePropsInfo();

            this.Publish(new OnShowDialogUIEvent()
            {
                dialogInfo = new ReplenishmentDialogInfo(info.getInfoByName(type),true)
            });
        }

        /// <summary>
        /// Stops the running tutorial only if it is the inventory tutorial; the result tells the
        /// click handler whether the click came from that tutorial.
        /// </summary>
        public bool HideTutorial()
        {
            BaseTutorial cur = (TutorialManager.Instance.m_curTutorial as BaseTutorial);
            if(cur == null || cur.Type!=TutorialType.Inventory)
            {
                return false;
            }
            cur.StopTutorial();

            return true;
        }

        public void OnInventoryItemClick(InventoryItem item)
        {
            bool showingTutorial = HideTutorial();

            // Blocked items ignore clicks, but any inventory tutorial has already been stopped
            // above.
            if(item.m_blocked)
            {
                return;
            }

            PlayerInventory inventory = PlayerActor.Instance.playerProfile.m_inventory;

            // With none left, the click opens the purchase dialog instead of publishing a use
            // event.
            if(inventory.GetItemCount(item.type) <= 0)
            {
                ShowReplenishment(item.type);
                return;
            }

            // Within this class, only OnGameStart's UpdateItem(true) clears this block again.
            if (item.type == InventoryItemType.Name.MagicBottle)
                item.SetBlock(true);

            // Items with no bubble counterpart publish BubbleType.Type.None.
            BubbleType.Type bubbleType = ItemTypeToBubbleType(item.type);

            this.Publish(new OnPlayerClickInventoryItemEvent()
            {
                type = item.type,
                bubbleType = bubbleType,
                fromTutorial=showingTutorial
            });
        }

        /// <summary>
        /// Write-only; true disables interaction with the whole canvas group without hiding it.
        /// </summary>
        public bool lockInventory
        {
            set
            {
                canvasGroup.interactable = !value;
            }
        }

        public override void OnFinishSetup()
        {
            this.OnEvent<OnGameStartEvent>().Subscribe(OnGameStart);
            this.OnEvent<OnComsumeInventoryItemEvent>().Subscribe(OnComsumeInventoryItem);
            this.OnEvent<OnGameExitEvent>().Subscribe(OnGameExit);
            this._player = UserProfileManager.Instance.GetPlayer();
            this._player.m_inventory.OnInventoryCountChange += OnInventoryCountChange;
            base.OnFinishSetup();
        }

        public void OnInventoryCountChange(InventoryItemType.Name name,int count)
        {
            // Any count change refreshes all slots, not just the item that changed.
            UpdateItem();
        }

        private void OnGameExit(OnGameExitEvent e)
        {
            this._player.m_inventory.OnInventoryCountChange -= OnInventoryCountChange;
        }

        private void OnGameStart(OnGameStartEvent e)
        {
            UpdateItem(true);
        }
        private void UpdateItem(bool clearBlock = false)
        {
            for (int i = 0; i < _slotsList.Count; i++)
            {
                var slot = _slotsList[i];
                var item = slot.GetComponentInChildren<InventoryItem>();
                // Skips slots whose item has been moved to the highlight root.
                if (item == null) continue;
                if (clearBlock)
                {
                    item.SetBlock(false);
                }
                item.UpdateState();
            }
        }

        private void OnComsumeInventoryItem(OnComsumeInventoryItemEvent e)
        {
            PlayerInventory inventory = PlayerActor.Instance.playerProfile.m_inventory;
            InventoryItemType.Name useItemType = e.itemType;
            // An event without an item type names the bubble that was fired; a bubble type that
            // maps to None consumes nothing and skips analytics and the refresh.
            if (e.itemType == InventoryItemType.Name.None)
            {
                InventoryItemType.Name name = BubbleTypeToItemType(e.bubbleType);

                if(name == InventoryItemType.Name.None)
                {
                    return;
                }
                useItemType = name;
                inventory.ConsumeItem(name, 1);
            }
            else
            {
                inventory.ConsumeItem(e.itemType, 1);
            }

            // Coin and Award10 are still consumed above but are not reported as prop use.
            if (useItemType != InventoryItemType.Name.None && 
                useItemType != InventoryItemType.Name.Coin && 
                useItemType != InventoryItemType.Name.Award10)
            {
                ReplenishmentPropsInfoList info = ResourceManager.Instance.getSalePropsInfo();
                ReplenishmentPropsInfo propInfo = info.getInfoByName(useItemType);
                // Integer division gives the per-item coin cost; for example, 100 coins for a pack
                // of 3 yields 33.
                int unitPrice = propInfo.spentCoin/ propInfo.replenishmentNumber;

                Analytics.GameAnalyticsManager.Instance.UseProp(InventoryItemType.TypeToName(useItemType), 1, unitPrice);
            }
            UpdateItem();
        }

        /// <summary>
        /// Maps the four bubble-shooting items to their bubble types; BubbleTypeToItemType inverts
        /// the same four pairs.
        /// </summary>
        public static BubbleType.Type ItemTypeToBubbleType(InventoryItemType.Name type)
        {
            switch (type)
            {
                case InventoryItemType.Name.FireBubble: return BubbleType.Type.FireBubble;
                case InventoryItemType.Name.LavaBubble: return BubbleType.Type.LavaBubble;
                case InventoryItemType.Name.RainbowBuble: return BubbleType.Type.RainbowBubble;
                case InventoryItemType.Name.BombBubble: return BubbleType.Type.BombBubble;
                default: return BubbleType.Type.None;
            }
        }

        public static InventoryItemType.Name BubbleTypeToItemType(BubbleType.Type type)
        {
            switch (type)
            {
                case BubbleType.Type.FireBubble: return InventoryItemType.Name.FireBubble;
                case BubbleType.Type.RainbowBubble: return InventoryItemType.Name.RainbowBuble;
                case BubbleType.Type.LavaBubble: return InventoryItemType.Name.LavaBubble;
                case BubbleType.Type.BombBubble: return InventoryItemType.Name.BombBubble;
                default: return InventoryItemType.Name.None;
            }
        }




        public InventoryItem HighlightItem(InventoryItemType.Name type, bool hightLight)
        {
            if (hightLight)
            {
                // Only one item may be highlighted at a time; a second request logs an error and
                // returns null.
                if(_curHighlightSlot!=null)
                {
                    Debug.LogError("error");
                    return null;
                }

                // Picks the first slot whose child item has the requested type.
                _curHighlightSlot = _slotsList.FirstOrDefault((slot) =>
                {
                    var slotItem = slot.GetComponentInChildren<InventoryItem>();
                    return slotItem.type == type;
                });
                var item = _curHighlightSlot.GetComponentInChildren<InventoryItem>();

                var itemRect = item.GetComponent<RectTransform>();
                var slotRect = _curHighlightSlot.GetComponent<RectTransform>();

                // Centered anchors plus the slot's size keep the item's size once it leaves the
                // slot, and SetParent with true keeps its world position.
                itemRect.anchorMax = new Vector2(0.5f, 0.5f);
                itemRect.anchorMin = new Vector2(0.5f, 0.5f);
                itemRect.sizeDelta = slotRect.sizeDelta;

                item.transform.SetParent(_highlightRoot.transform, true);

                return item;
            }
            else
            {
                // Takes whichever item is under the highlight root and returns it to the
                // remembered slot, restoring stretch anchors and zero offsets so it fills the slot
                // again.
                InventoryItem item = _highlightRoot.transform.GetComponentInChildren<InventoryItem>();

                var itemRect = item.GetComponent<RectTransform>();

                item.transform.SetParent(_curHighlightSlot.transform, false);

                itemRect.anchorMax = Vector2.one;
                itemRect.anchorMin = Vector2.zero;
                itemRect.sizeDelta = Vector2.zero;
                itemRect.anchoredPosition = Vector2.zero;

                _curHighlightSlot = null;
                return item;
            }
        }
    }
}
