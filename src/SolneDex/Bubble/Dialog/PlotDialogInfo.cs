namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The story shown before a level: plotDialogId picks the text, hasTutorial tells that a tutorial
    /// dialog follows.
    /// </summary>
    public class PlotDialogInfo : DialogInfo
    {
        public int plotDialogId;
        public bool hasTutorial;

        public PlotDialogInfo(int plotDialogId, bool hasTutorial)
        {
            dialogType = DialogType.Type.PlotDialog;
            this.plotDialogId = plotDialogId;
            this.hasTutorial = hasTutorial;
        }
    }
}
