using System.Collections.Generic;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Settings of the play scene when a level is started from the map.
    /// </summary>
    public class PlaySceneEntrySettings : SceneSettings
    {
        /// <summary>
        /// The level's number, 1-based.
        /// </summary>
        public int LevelIndex;
        public LevelDefinition LevelDefinition;
        public List<PreGameBoosterType> PreGameBooster = new List<PreGameBoosterType>();
    }
}
