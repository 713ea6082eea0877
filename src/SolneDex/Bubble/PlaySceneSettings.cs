namespace SolneDex.Bubble
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Config some scene level settings.
    /// </summary>
    public class PlaySceneSettings : MonoBehaviour
    {
        [SerializeField]
        private List<BackgroundDefinition> BackgroundList;

        [NonSerialized]
        public int levelIndex;

        /// <summary>
        /// Level specific config, for example, the start row, start bubble, start chest, 
        /// available colors. 
        /// </summary>
        [NonSerialized]
        public LevelDefinition levelDefinition;

        /// <summary>
        /// Boosters to be used for the current game.
        /// </summary>
        [SerializeField]
        private List<PreGameBoosterType> PreGameBooster = new List<PreGameBoosterType>();

        [SerializeField]
        private List<BubbleColorMap> bubbleColorMap;

        public static PlaySceneSettings Instance;

        private void Awake()
        {
            // Last instance to run Awake wins; other scripts read settings through this static.
            PlaySceneSettings.Instance = this;
        }

        public bool HasBooster(PreGameBoosterType type)
        {
            // FirstOrDefault returns None when the type is absent, so asking for None itself
            // always yields false.
            return this.PreGameBooster.FirstOrDefault(
                delegate (PreGameBoosterType t)
                {
                    return t == type;
                }) != PreGameBoosterType.None;
        }

        public void CleanBoosters()
        {
            this.PreGameBooster.Clear();
        }

        public void UpdateFromSceneSettings(PlaySceneEntrySettings settings)
        {
            if (settings == null)
            {
                return;
            }
            
            // A null settings object leaves the previous level index, definition and boosters
            // untouched.
            this.levelIndex = settings.LevelIndex;
            this.levelDefinition = settings.LevelDefinition;

            // we'd like to use 0-base index
            this.levelDefinition.episodeIndex--;
            this.levelDefinition.episodeIndex = Mathf.Clamp(this.levelDefinition.episodeIndex, 0, 4);

            // An empty booster list keeps the current boosters rather than clearing them; the list
            // is adopted by reference.
            if (settings.PreGameBooster.Count > 0)
            {
                this.PreGameBooster = settings.PreGameBooster;
            }
        }

        public BubbleColorMap getBubbleColorInfo(BubbleColor.Color bubbleColor)
        {
            // Returns null when no map entry matches the colour.
            return this.bubbleColorMap.FirstOrDefault(t => t.bubbleColor == bubbleColor);
        }

        public Color getBubbleColorRealColor(BubbleColor.Color bubbleColor)
        {
            // Throws if the colour has no map entry, since the lookup then returns null.
            return this.getBubbleColorInfo(bubbleColor).realColor;
        }

        /// <summary>
        /// Determines whether this level can scroll.
        /// </summary>
        /// <value><c>true</c> if scroll property determined in playsceneentry; otherwise, <c>false</c>.</value>
        public bool IsLevelCanScroll
        {
            get;
            set;
        }

        [Serializable]
        public class BackgroundDefinition
        {
            public int episode;
            public string path;
        }
    }
}
