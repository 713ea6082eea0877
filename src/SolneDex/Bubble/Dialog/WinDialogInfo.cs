using UnityEngine;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The level is won: its stars, score and the coins earned. The simple kind (SimpleWin) leaves room
    /// for a native ad; camera is the play scene's.
    /// </summary>
    public class WinDialogInfo : DialogInfo
    {
        public int levelIndex;
        public int stars;
        public int score;
        public int rewardCoins;
        public Camera camera;

        public WinDialogInfo(int levelIndex, int stars, int score, int rewardCoins, Camera camera, bool isSimple)
        {
            dialogType = isSimple ? DialogType.Type.SimpleWin : DialogType.Type.Win;
            this.levelIndex = levelIndex;
            this.stars = stars;
            this.score = score;
            this.rewardCoins = rewardCoins;
            this.camera = camera;
        }
    }
}
