using System.Collections.Generic;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The levels that make a booster available (Resources/props "unlock").
    /// </summary>
    public class UnlockPropInfoList
    {
        public List<UnlockPropInfo> props = new List<UnlockPropInfo>();

        /// <summary>
        /// The booster that the level makes available, null when it makes none.
        /// </summary>
        public UnlockPropInfo existUnluckLevel(int level)
        {
            return props.Find(p => p.level == level);
        }
    }
}
