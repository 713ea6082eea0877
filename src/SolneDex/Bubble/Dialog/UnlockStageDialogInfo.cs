namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// Tells that the stage (1-based) is locked and its countdown runs.
    /// </summary>
    public class UnlockStageDialogInfo : DialogInfo
    {
        public int stageIndex;

        public UnlockStageDialogInfo(int stageIndex)
        {
            dialogType = DialogType.Type.UnlockStage;
            this.stageIndex = stageIndex;
        }
    }
}
