using UnityEngine;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The level is lost: OK retries it, cancel leaves it. The simple kind (SimpleLose) leaves room for a
    /// native ad; camera is the play scene's, or null.
    /// </summary>
    public class LoseDialogInfo : DialogInfo
    {
        public int levelIndex;
        public Camera camera;

        public LoseDialogInfo(int levelIndex, bool isSimple, Camera camera)
        {
            dialogType = isSimple ? DialogType.Type.SimpleLose : DialogType.Type.Lose;
            this.levelIndex = levelIndex;
            this.camera = camera;
        }
    }
}
