namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// What a dialog is opened with: its kind, which picks the prefab, and the data of the subclass.
    /// </summary>
    public class DialogInfo
    {
        public DialogType.Type dialogType;
    }
}
