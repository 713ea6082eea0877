using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Counters of the game kept in PlayerPrefs, by key.
    /// </summary>
    public class GameDataService : SystemService
    {
        public enum Keys
        {
            /// <summary>
            /// The play count when an interstitial was last shown after a level.
            /// </summary>
            LastShowAdPlayCount,
            /// <summary>
            /// The play count when the free video was last offered after a loss.
            /// </summary>
            LastShowFreeVideoPlayCount,
        }

        public static GameDataService Instance
        {
            get { return SingletonMonoBehavior<GameDataService>.Instance; }
        }

        public int GetInt(Keys key, int defaultValue)
        {
            return PlayerPrefs.GetInt("GameData." + key, defaultValue);
        }

        public void SetInt(Keys key, int value)
        {
            PlayerPrefs.SetInt("GameData." + key, value);
        }
    }
}
