using System;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The saved record of one level: whether it is open and the best score and stars reached.
    /// </summary>
    [Serializable]
    public class LevelStatus
    {
        public bool isLocked = true;
        public int score;
        public int stars;
    }
}
