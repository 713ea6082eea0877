using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The lucky roll's wheel: a roll lands on one of the multipliers and gives the start coins times
    /// it.
    /// </summary>
    public class LuckyRollManager : MonoBehaviour
    {
        public int[] multipliers = { 1, 2, 3, 5 };

        public int Roll(int coinStart)
        {
            int coins = coinStart * multipliers[Random.Range(0, multipliers.Length)];
            SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer().m_inventory.AddItem(InventoryItemType.Name.Coin, coins);
            Debug.Log("Lucky roll: " + coins + " coins");
            return coins;
        }
    }
}
