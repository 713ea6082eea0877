namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// Offers a video to go on with the lost level: OK watches it. seconds is how long the offer waits.
    /// </summary>
    public class FreeVideoAdsDialogInfor : DialogInfo
    {
        public int seconds;

        public FreeVideoAdsDialogInfor(int seconds)
        {
            dialogType = DialogType.Type.FreeVideoAds;
            this.seconds = seconds;
        }
    }
}
