namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The lucky roll: the manager that rolls, whether the countdown to the next free roll runs, and
    /// the coins a roll starts from.
    /// </summary>
    public class LuckyRollDialogInfor : DialogInfo
    {
        public LuckyRollManager luckyRollManager;
        public bool isCountDown;
        public int coinStart;

        public LuckyRollDialogInfor(LuckyRollManager luckyRollManager, bool isCountDown, int coinStart)
        {
            dialogType = DialogType.Type.LuckyRollDialog;
            this.luckyRollManager = luckyRollManager;
            this.isCountDown = isCountDown;
            this.coinStart = coinStart;
        }
    }
}
