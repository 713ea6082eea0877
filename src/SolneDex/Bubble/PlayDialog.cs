/*
 * A pre-game dialog for one level. Start shows the stars recorded for the level index found in the
 * dialog info's settings. Play adds the toggled boosters to the info's booster list, reports OK
 * and dismisses; Close plays a click and cancels.
 */
using UnityEngine;
using UnityEngine.UI;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble
{
    public class PlayDialog : Dialog.Dialog
    {
        public LevelGame levelGame;
        public UIStarsView starsView;
        public Toggle add10BubbleToggle;
        public Toggle doubleCoinsToggle;

    
        void Start()
        {
            this.updateStars(this.levelGame);
        }

        private void updateStars(LevelGame lg)
        {
            // The casts throw InvalidCastException unless dialogInfo is a GamePlayDialogInfo whose
            // settings are PlaySceneEntrySettings.
            int level = ((PlaySceneEntrySettings)((Dialog.GamePlayDialogInfo)dialogInfo).settings).LevelIndex;
            starsView.updateStarUI(lg.levelManager.getLevelStatus(level).stars);
        }

        /// <summary>
        /// Play: reports OK with the info, holding the boosters picked.
        /// </summary>
        public void OnPlayClicked()
        {
            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Generic_Button_1);
            // The toggles are added to the list returned by getPreGameBooster; the report to OK
            // follows only after both additions.
            var boosters = ((Dialog.GamePlayDialogInfo)dialogInfo).getPreGameBooster();
            if (add10BubbleToggle.isOn)
                boosters.Add(PreGameBoosterType.Add_10_Bubble);
            if (doubleCoinsToggle.isOn)
                boosters.Add(PreGameBoosterType.DoubleCoins);
            report(Dialog.DialogResult.Result.OK);
            // report runs before dismiss, so the OK result is posted while the dialog is still
            // open.
            dismiss(true);
        }

        public void OnCloseClicked()
        {
            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Generic_Button_1);
            cancel();
        }
    }
}
