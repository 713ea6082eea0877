using System;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The player's item counts, kept in PlayerPrefs. Every change of a count raises
    /// OnInventoryCountChange with the item and its new count; counts never go below zero.
    /// </summary>
    public class PlayerInventory
    {
        private const string KEY_PREFIX = "Inventory.";

        public event Action<InventoryItemType.Name, int> OnInventoryCountChange;

        public int GetItemCount(InventoryItemType.Name name)
        {
            return PlayerPrefs.GetInt(KEY_PREFIX + name, 0);
        }

        public void SetItem(InventoryItemType.Name name, int count)
        {
            count = Mathf.Max(0, count);
            if (count == GetItemCount(name))
                return;

            PlayerPrefs.SetInt(KEY_PREFIX + name, count);
            if (OnInventoryCountChange != null)
                OnInventoryCountChange(name, count);
        }

        public void AddItem(InventoryItemType.Name name, int count)
        {
            SetItem(name, GetItemCount(name) + count);
        }

        public void ConsumeItem(InventoryItemType.Name name, int count)
        {
            SetItem(name, GetItemCount(name) - count);
        }
    }
}
