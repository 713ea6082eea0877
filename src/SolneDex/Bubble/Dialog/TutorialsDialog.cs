/*
 * Runs the tutorial dialog. While the dialog is attached, the oxygen-tank feature of the status
 * bar is hidden, and it is shown again on detach using the same flag. The Play button plays a
 * click sound, sends an OK result event for the Tutorials dialog type, and then dismisses the
 * dialog. TutorialsDialogInfor is the DialogInfo subtype that carries the tutorial index into the
 * dialog.
 */
using SolneDex.Bubble.GameEngine;
using SolneDex.Bubble.Audio;
using SolneDex.Bubble.GameRuntimeData;
using UnityEngine;
using TMPro;
using SolneDex.Bubble.Platform;
using SolneDex.Maintenance;
using SolneDex.Engine;

namespace SolneDex.Bubble.Dialog
{
	public class TutorialsDialog : Dialog {

        private TutorialsDialogInfor tutorialsDialogInfor;
        public TMPro.TextMeshProUGUI descText;

        string tutorialPrefix = "tutorial.";

        public override DialogType.Type dialogType
        {
            get {
                return DialogType.Type.Tutorials; }
        }
        

        internal override void onAttachedToWindow()
        {
            base.onAttachedToWindow();

            // The 'as' cast gives null when dialogInfo is some other DialogInfo type. OnLayout
            // reads this field, so it relies on this method having run first with a
            // TutorialsDialogInfor.
            tutorialsDialogInfor = dialogInfo as TutorialsDialogInfor;

            //Tutorials dialog 显示的时候，购买按钮需要隐藏。
            int featureFlag = (int)StatusBarAnimEvent.Feature.OxygenTank;

            // This hide message and the visible message sent in onDetachedFromWindow carry the
            // same OxygenTank flag, so they form a hide/show pair around the dialog's lifetime.
            this.SendDialogMessage<OnStatusBarHidEvent>(new OnStatusBarHidEvent
            {
                featureFlag = featureFlag
            }, false);

            
        }

        internal override void OnLayout()
        {
            int tutorialsIndex = tutorialsDialogInfor.tutorialsIndex;
        }

        internal override void onDetachedFromWindow()
        {
            //show Tutorials dialog  need to announce the main page显示购买按钮。
            int featureFlag = (int)StatusBarAnimEvent.Feature.OxygenTank;

            this.SendDialogMessage<OnStatusBarVisibleEvent>(new OnStatusBarVisibleEvent
            {
                featureFlag = featureFlag
            }, false);
        }
        public void OnPlayClicked()
        {
            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Generic_Button_1);
            // The result event is sent before dismiss, with the OK code and no data, tagged with
            // this dialog's type so listeners can tell which dialog closed.
            OnDialogResultEvent evt = default(OnDialogResultEvent);
            evt.type = this.dialogType;
            evt.resultCode = DialogResult.Result.OK;
            evt.data = null;
            Dialog.Message<OnDialogResultEvent>.obtain(evt).sendToTarget(false);
            dismiss(true);
        }
	}


    public class TutorialsDialogInfor : DialogInfo
    {

        public int tutorialsIndex
        {
            get;
            private set;
        }
        /// <summary>
        /// The dialog type is set to Tutorials, which matches TutorialsDialog.dialogType. The index
        /// can only be assigned here because its setter is private.
        /// </summary>
        public TutorialsDialogInfor(int index)
        {
            dialogType = DialogType.Type.Tutorials;
            tutorialsIndex = index;
        }

    }


}
