namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// Asks whether to leave the level: OK leaves, cancel plays on.
    /// </summary>
    public class QuitLevelDialogInfo : DialogInfo
    {
        public QuitLevelDialogInfo()
        {
            dialogType = DialogType.Type.QuitLevel;
        }
    }
}
