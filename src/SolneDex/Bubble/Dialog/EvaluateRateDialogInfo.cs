namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// Asks the player to rate the game.
    /// </summary>
    public class EvaluateRateDialogInfo : DialogInfo
    {
        public EvaluateRateDialogInfo()
        {
            dialogType = DialogType.Type.EvaluateRate;
        }
    }
}
