namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The menu's Facebook dialog: whether the player is signed in, and the coins a sign-in gives.
    /// </summary>
    public class FacebookRateDialogInfo : DialogInfo
    {
        public bool isLoggedIn;
        public int rewardCoins;

        public FacebookRateDialogInfo(bool isLoggedIn, int rewardCoins)
        {
            dialogType = DialogType.Type.FacebookRate;
            this.isLoggedIn = isLoggedIn;
            this.rewardCoins = rewardCoins;
        }
    }
}
