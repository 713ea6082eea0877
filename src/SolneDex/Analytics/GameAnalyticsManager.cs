using UnityEngine;

namespace SolneDex.Analytics
{
    /// <summary>
    /// Game analytics. No analytics SDK is in the game's files, so each event is written to the log;
    /// the online config's debug switch marks them as debug events.
    /// </summary>
    public class GameAnalyticsManager : SystemService
    {
        private static bool s_debug;

        public static GameAnalyticsManager Instance
        {
            get { return SingletonMonoBehavior<GameAnalyticsManager>.Instance; }
        }

        public static void SetupDebug(bool on)
        {
            s_debug = on;
        }

        private static void Report(string e)
        {
            Debug.Log((s_debug ? "Analytics (debug): " : "Analytics: ") + e);
        }

        public void SetPlayerLevel(int level)
        {
            Report("player level " + level);
        }

        /// <summary>
        /// Coins given to the player; source tells where from (3 the challenge list, 5 a win).
        /// </summary>
        public void ExtraBonus(int coins, int source)
        {
            Report("bonus coins " + coins + " from " + source);
        }

        public void ExtraBonus(string item, int count, int price, int source)
        {
            Report("bonus " + item + " x" + count + " at " + price + " from " + source);
        }

        public void PassLevel(int level)
        {
            Report("pass level " + level);
        }

        public void FailLevel(int level)
        {
            Report("fail level " + level);
        }

        public void UseProp(string item, int count, int price)
        {
            Report("use " + item + " x" + count + " at " + price);
        }
    }
}
