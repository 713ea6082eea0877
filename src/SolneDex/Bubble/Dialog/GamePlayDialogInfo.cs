using System.Collections.Generic;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The play dialog of a level: the settings the play scene starts with and the boosters picked in
    /// the dialog.
    /// </summary>
    public class GamePlayDialogInfo : DialogInfo
    {
        public SceneSettings settings;

        private readonly List<PreGameBoosterType> _boosters = new List<PreGameBoosterType>();

        public GamePlayDialogInfo(SceneSettings settings)
        {
            dialogType = DialogType.Type.StartGame;
            this.settings = settings;
        }

        public List<PreGameBoosterType> getPreGameBooster()
        {
            return _boosters;
        }
    }
}
