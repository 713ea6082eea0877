namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// A booster that becomes available when the level opens.
    /// </summary>
    public class UnlockPropInfo
    {
        public int level;
        public InventoryItemType.Name name;
    }
}
