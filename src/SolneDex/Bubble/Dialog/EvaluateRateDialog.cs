using SolneDex.Advertisement;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The rating dialog: the rate button asks for the rate as the side table's rate row does and
    /// marks the player rated, then reports OK; close reports CANCEL.
    /// </summary>
    public class EvaluateRateDialog : SimpleDialog
    {
        public override void OnOkClicked()
        {
            AdvertisementManager.Instance.ShowRate();
            SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer().MarkPlayerRated();
            base.OnOkClicked();
        }
    }
}
