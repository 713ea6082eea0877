using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The lucky roll: the roll button rolls once for coins, close reports CANCEL.
    /// </summary>
    public class LuckyRollDialog : SimpleDialog
    {
        private bool _rolled;

        public override void OnOkClicked()
        {
            if (_rolled)
                return;
            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Generic_Button_1);
            LuckyRollDialogInfor info = (LuckyRollDialogInfor)dialogInfo;
            int coins = info.luckyRollManager.Roll(info.coinStart);
            _rolled = true;
            if (titleText != null)
                titleText.text = "+" + coins;
        }
    }
}
