using System.Linq;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The player's items, results, hearts and one-time flags, kept in PlayerPrefs. A new player starts
    /// with full hearts and some coins.
    /// </summary>
    public class PlayerProfile
    {
        private const string CREATED_KEY = "PlayerProfileCreated";
        private const string FIRST_GAME_KEY = "PlayerFirstGameDone";
        private const string RATED_KEY = "PlayerRated";
        private const string FIRST_PASS_LUCKY_ROLL_KEY = "FirstPassLuckyRollDone";
        private const string CHALLENGE_STARS_KEY = "ReceivedChallengeStars";

        private const int MAX_HEALTH = 5;
        private const int START_COINS = 200;
        private const int WIN_COINS_PER_STAR = 10;
        private const int EVALUATE_LEVEL_STEP = 5;

        /// <summary>
        /// Players at or below this last unlocked level see no ads.
        /// </summary>
        public readonly int NONE_AD_LEVEL = 5;

        /// <summary>
        /// Up to this last unlocked level a lucky-roll push does not open the lucky roll.
        /// </summary>
        public readonly int EARLY_LEVELS = 5;

        /// <summary>
        /// The coins the lucky roll starts from.
        /// </summary>
        public int m_LuckyRollCoinStart = 100;

        /// <summary>
        /// The first pass of a level from here on with three stars offers the lucky roll.
        /// </summary>
        public int m_LuckyRollStartLevel = 5;

        /// <summary>
        /// Set only by the ad-free purchase, which the game's files don't hold: it stays false.
        /// </summary>
        public bool m_IsNoneAdsPlayer;

        public PlayerInventory m_inventory = new PlayerInventory();
        public CombatHistory m_combatHistory = CombatHistory.Load();
        public PlayerUnlimitedLife m_playerUnlimitedLife = new PlayerUnlimitedLife();

        public PlayerProfile()
        {
            if (PlayerPrefs.GetInt(CREATED_KEY, 0) == 0)
            {
                m_inventory.SetItem(InventoryItemType.Name.Heart, MAX_HEALTH);
                m_inventory.SetItem(InventoryItemType.Name.Coin, START_COINS);
                PlayerPrefs.SetInt(CREATED_KEY, 1);
            }
        }

        public bool PlayerIsFirstGame()
        {
            return PlayerPrefs.GetInt(FIRST_GAME_KEY, 0) == 0;
        }

        public void markPlayerIsFirstGame()
        {
            PlayerPrefs.SetInt(FIRST_GAME_KEY, 1);
        }

        public bool IsPlayerRated()
        {
            return PlayerPrefs.GetInt(RATED_KEY, 0) == 1;
        }

        public void MarkPlayerRated()
        {
            PlayerPrefs.SetInt(RATED_KEY, 1);
        }

        /// <summary>
        /// The rating dialog is asked for after every fifth level, until the player has rated.
        /// </summary>
        public bool IsNeedShowEvaluateDialog(int level)
        {
            return !IsPlayerRated() && level > 0 && level % EVALUATE_LEVEL_STEP == 0;
        }

        public bool IsFirstPassLuckyRollLevel()
        {
            return PlayerPrefs.GetInt(FIRST_PASS_LUCKY_ROLL_KEY, 0) == 0;
        }

        public void MarkFirstPassLuckyRollLevel()
        {
            PlayerPrefs.SetInt(FIRST_PASS_LUCKY_ROLL_KEY, 1);
        }

        /// <summary>
        /// True while a discount offer counts down: its countdown is set and it is not over yet.
        /// </summary>
        public bool HaveDiscountInfo()
        {
            return PlayerPrefs.HasKey(PlayerPropertyKey.DISCOUNT_INFO_COUNTDOWN_KEY)
                && PlayerPrefs.GetInt(PlayerPropertyKey.DISCOUNT_INFO_OVERTIME_KEY, 0) == 0;
        }

        public int GetHealthCount()
        {
            return m_inventory.GetItemCount(InventoryItemType.Name.Heart);
        }

        /// <summary>
        /// Spends hearts; in unlimited-life mode nothing is spent.
        /// </summary>
        public void ConsumeHealth(int count)
        {
            if (!m_playerUnlimitedLife.IsUnlimitedHealthMode)
                m_inventory.ConsumeItem(InventoryItemType.Name.Heart, count);
        }

        /// <summary>
        /// Gives hearts back up to the full count; hearts bought beyond it are kept.
        /// </summary>
        public void RestoreHealth(int count)
        {
            int health = GetHealthCount();
            if (health < MAX_HEALTH)
                m_inventory.SetItem(InventoryItemType.Name.Heart, Mathf.Min(MAX_HEALTH, health + count));
        }

        public int GetPlayCount()
        {
            return m_combatHistory.PlayCount;
        }

        /// <summary>
        /// Coins for a win: ten a star, twice as many with the double-coins booster.
        /// </summary>
        public int GetWinRewardCoins(int stars, bool isDouble)
        {
            int coins = Mathf.Clamp(stars, 0, 3) * WIN_COINS_PER_STAR;
            return isDouble ? coins * 2 : coins;
        }

        public bool IsReceivedChallengeStar(int stars)
        {
            return PlayerPrefs.GetString(CHALLENGE_STARS_KEY, "").Split(',').Contains(stars.ToString());
        }

        /// <summary>
        /// Records a star milestone as claimed; each milestone is recorded once.
        /// </summary>
        public void SaveReceivedChallengeStar(int stars)
        {
            if (IsReceivedChallengeStar(stars))
                return;
            string received = PlayerPrefs.GetString(CHALLENGE_STARS_KEY, "");
            PlayerPrefs.SetString(CHALLENGE_STARS_KEY, received.Length == 0 ? stars.ToString() : received + "," + stars);
        }
    }
}
