namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// A pack for sale: replenishmentNumber of the item for spentCoin coins.
    /// </summary>
    public class ReplenishmentPropsInfo
    {
        public InventoryItemType.Name name;
        public int spentCoin;
        public int replenishmentNumber;
    }
}
