namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The kinds of dialog. A dialog reports its kind with its result, so a handler knows which dialog
    /// answered.
    /// </summary>
    public class DialogType
    {
        public enum Type
        {
            None,
            StartGame,
            LuckyRollDialog,
            UnlockProp,
            UnlockFriend,
            UnlockStage,
            EvaluateRate,
            LoginFacebook,
            FacebookRate,
            Shop,
            Tutorials,
            PlotDialog,
            Win,
            SimpleWin,
            Lose,
            SimpleLose,
            Replenishment,
            LoseReplenishment,
            FreeVideoAds,
            QuitLevel,
        }
    }
}
