using SolneDex.Bubble.Audio;
using UnityEngine.UI;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The dialog of the kinds that have no window of their own: a message and two buttons. OK reports
    /// DialogResult.Result.OK, close reports CANCEL; both close the dialog.
    /// </summary>
    public class SimpleDialog : Dialog
    {
        public Text titleText;

        internal override void OnLayout()
        {
            if (titleText != null)
                titleText.text = dialogType.ToString();
        }

        public virtual void OnOkClicked()
        {
            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Generic_Button_1);
            report(DialogResult.Result.OK);
            dismiss(true);
        }

        public void OnCloseClicked()
        {
            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Generic_Button_1);
            cancel();
        }
    }
}
