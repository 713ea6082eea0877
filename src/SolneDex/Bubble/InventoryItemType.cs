namespace SolneDex.Bubble
{
    /// <summary>
    /// The items the player holds: coins, hearts and the boosters. The values are stored in data files
    /// (ShopBillingItem), so new names go at the end.
    /// </summary>
    public class InventoryItemType
    {
        public enum Name
        {
            None,
            Coin,
            DoubleCoins,
            Heart,
            Award10,
            MagicBottle,
            FireBubble,
            LavaBubble,
            RainbowBuble,
            BombBubble,
        }

        /// <summary>
        /// The name an item is reported under, e.g. "FireBubble".
        /// </summary>
        public static string TypeToName(Name name)
        {
            return name.ToString();
        }
    }
}
