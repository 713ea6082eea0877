namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The prompt to sign in to Facebook, with the coins the sign-in gives.
    /// </summary>
    public class LoginFacebookDialogInfo : DialogInfo
    {
        public int rewardCoins;

        public LoginFacebookDialogInfo(int rewardCoins)
        {
            dialogType = DialogType.Type.LoginFacebook;
            this.rewardCoins = rewardCoins;
        }
    }
}
