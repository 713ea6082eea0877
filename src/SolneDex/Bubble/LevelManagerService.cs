using System;
using System.Collections.Generic;
using SolneDex.Core;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The levels by stage (Resources/levels) and the player's progress on them, kept in PlayerPrefs.
    /// Levels open one by one; the first stage is open, every later stage opens when its countdown ends,
    /// which also opens the stage's first level.
    /// </summary>
    public class LevelManagerService : SystemService
    {
        [Serializable]
        private class LevelList
        {
            public int stageUnlockSeconds;
            public int levelsPerPage;
            public List<int> stageLevels = new List<int>();
        }

        private const string LEVEL_KEY = "Level_";
        private const string UNLOCKED_STAGES_KEY = "UnlockedStageCount";
        private const string STAGE_COUNT_DOWN_KEY = "StageUnlockCountDown";
        private const string LAST_PLAY_LEVEL_KEY = "RecordLastPlayLevel";

        private LevelList _list;
        private readonly List<LevelStatus> _levels = new List<LevelStatus>();
        private int _unlockedStages;
        private float _stageCountDown;

        /// <summary>
        /// Raised when a stage's countdown ends and the stage opens.
        /// </summary>
        public event Action OnStageLockStatusChange;

        public static LevelManagerService Instance
        {
            get { return SingletonMonoBehavior<LevelManagerService>.Instance; }
        }

        /// <summary>
        /// The level started last; the map opens on its stage.
        /// </summary>
        public int m_RecordLastPlayLevel
        {
            get { return PlayerPrefs.GetInt(LAST_PLAY_LEVEL_KEY, 1); }
            set { PlayerPrefs.SetInt(LAST_PLAY_LEVEL_KEY, value); }
        }

        private void Awake()
        {
            _list = JsonUtility.FromJson<LevelList>(Resources.Load<TextAsset>("levels").text);
            int count = 0;
            foreach (int n in _list.stageLevels)
                count += n;
            for (int level = 1; level <= count; level++)
            {
                LevelStatus status = JsonUtility.FromJson<LevelStatus>(PlayerPrefs.GetString(LEVEL_KEY + level, ""));
                _levels.Add(status ?? new LevelStatus { isLocked = level != 1 });
            }
            _unlockedStages = PlayerPrefs.GetInt(UNLOCKED_STAGES_KEY, 1);
            _stageCountDown = PlayerPrefs.GetFloat(STAGE_COUNT_DOWN_KEY, 0f);
        }

        private void Update()
        {
            if (_stageCountDown <= 0f)
                return;

            _stageCountDown -= Time.unscaledDeltaTime;
            if (_stageCountDown > 0f)
            {
                PlayerPrefs.SetFloat(STAGE_COUNT_DOWN_KEY, _stageCountDown);
                return;
            }
            PlayerPrefs.DeleteKey(STAGE_COUNT_DOWN_KEY);
            _unlockedStages++;
            PlayerPrefs.SetInt(UNLOCKED_STAGES_KEY, _unlockedStages);
            int firstLevel = FirstLevelOfStage(_unlockedStages);
            unlockLevel(firstLevel);
            saveLevelData(firstLevel);
            if (OnStageLockStatusChange != null)
                OnStageLockStatusChange();
        }

        private int FirstLevelOfStage(int stage)
        {
            int first = 1;
            for (int i = 0; i < stage - 1; i++)
                first += _list.stageLevels[i];
            return first;
        }

        /// <summary>
        /// The 1-based stage that holds the level, 0 when no stage does.
        /// </summary>
        public int getMapIndexByLevelName(int level)
        {
            if (level < 1)
                return 0;
            int last = 0;
            for (int i = 0; i < _list.stageLevels.Count; i++)
            {
                last += _list.stageLevels[i];
                if (level <= last)
                    return i + 1;
            }
            return 0;
        }

        /// <summary>
        /// The 0-based page of the level among its stage's level pages.
        /// </summary>
        public int getSubPageIndexByLevelName(int level)
        {
            int stage = getMapIndexByLevelName(level);
            if (stage == 0)
                return 0;
            return (level - FirstLevelOfStage(stage)) / _list.levelsPerPage;
        }

        public bool isLockedMap(int stage)
        {
            return stage > _unlockedStages;
        }

        /// <summary>
        /// Starts the countdown of the first locked stage, unless one is running or every stage is open.
        /// </summary>
        public void StartUnlockStageCountDown()
        {
            if (_stageCountDown > 0f || _unlockedStages >= _list.stageLevels.Count)
                return;
            _stageCountDown = _list.stageUnlockSeconds;
            PlayerPrefs.SetFloat(STAGE_COUNT_DOWN_KEY, _stageCountDown);
        }

        public bool isAvailableLevel(int level)
        {
            return level >= 1 && level <= _levels.Count;
        }

        /// <summary>
        /// The level's record, null for a level that does not exist. In screen-snapshot mode every level
        /// shows open, without changing the saved records.
        /// </summary>
        public LevelStatus getLevelStatus(int level)
        {
            if (!isAvailableLevel(level))
                return null;
            LevelStatus status = _levels[level - 1];
            if (LocalPushManager.isScreenSnapShotMode)
                return new LevelStatus { isLocked = false, score = status.score, stars = status.stars };
            return status;
        }

        public void unlockLevel(int level)
        {
            if (isAvailableLevel(level))
                _levels[level - 1].isLocked = false;
        }

        public int getLastUnlockLevel()
        {
            for (int level = _levels.Count; level > 1; level--)
            {
                if (!_levels[level - 1].isLocked)
                    return level;
            }
            return 1;
        }

        public void updateScore(int level, int score)
        {
            if (isAvailableLevel(level))
                _levels[level - 1].score = Mathf.Max(_levels[level - 1].score, score);
        }

        public void updateStars(int level, int stars)
        {
            if (isAvailableLevel(level))
                _levels[level - 1].stars = Mathf.Max(_levels[level - 1].stars, Mathf.Clamp(stars, 0, 3));
        }

        /// <summary>
        /// Writes the level's record to PlayerPrefs and saves them.
        /// </summary>
        public void saveLevelData(int level)
        {
            if (!isAvailableLevel(level))
                return;
            PlayerPrefs.SetString(LEVEL_KEY + level, JsonUtility.ToJson(_levels[level - 1]));
            PlayerPrefs.Save();
        }
    }
}
