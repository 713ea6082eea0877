using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The results of the latest levels played, newest last, and the number of levels played. The ads and
    /// the free-video offer read streaks from it. WriteToFile keeps it in PlayerPrefs and saves them.
    /// </summary>
    [Serializable]
    public class CombatHistory
    {
        public enum ResultType
        {
            None,
            Victory,
            Lose,
            Surrent,
        }

        [Serializable]
        public class CombatInfo
        {
            public int level;
            public ResultType result;
            public int durationMs;
        }

        private const string HISTORY_KEY = "CombatHistory";
        private const int MAX_RESULTS = 20;

        [SerializeField]
        private List<CombatInfo> _results = new List<CombatInfo>();
        [SerializeField]
        private int _playCount;

        /// <summary>
        /// Every level played since the first start, won, lost or given up.
        /// </summary>
        public int PlayCount
        {
            get { return _playCount; }
        }

        public static CombatHistory Load()
        {
            return JsonUtility.FromJson<CombatHistory>(PlayerPrefs.GetString(HISTORY_KEY, "")) ?? new CombatHistory();
        }

        public void AddCombatInfo(int level, ResultType result, int durationMs)
        {
            _results.Add(new CombatInfo { level = level, result = result, durationMs = durationMs });
            if (_results.Count > MAX_RESULTS)
                _results.RemoveAt(0);
            _playCount++;
        }

        public void WriteToFile()
        {
            PlayerPrefs.SetString(HISTORY_KEY, JsonUtility.ToJson(this));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The streak of type among the newest results, counted up to count. A result of breakType ends it
        /// and other results are passed over; with breakType None any other result ends it. For example
        /// (Victory, 3, Surrent) over Victory, Lose, Victory counts 2, and (Lose, 3, None) over Victory,
        /// Lose, Lose counts 2.
        /// </summary>
        public int GetContinueResult(ResultType type, int count, ResultType breakType)
        {
            int streak = 0;
            for (int i = _results.Count - 1; i >= 0 && streak < count; i--)
            {
                ResultType result = _results[i].result;
                if (result == type)
                    streak++;
                else if (breakType == ResultType.None || result == breakType)
                    break;
            }
            return streak;
        }

        public bool HasContinueResult(ResultType type, int count, ResultType breakType)
        {
            return GetContinueResult(type, count, breakType) >= count;
        }
    }
}
