/*
 * Backs a rate row in a table view: a tap plays a button sound and shows the rating prompt.
 * Holding two or more touches for three seconds turns on the push manager's screenshot mode.
 */
using SolneDex.Advertisement;
using SolneDex.Util;

namespace SolneDex.Bubble.Widget {
    public class RateTableContent : TableViewContent {
        private float _unlockTime = 0;

        public void OnRateClicked() {
            SingletonMonoBehavior<SolneDex.Bubble.Audio.AudioManager>.Instance.PlaySound(SolneDex.Bubble.Audio.SfxSoundType.Sfx_Generic_Button_1, null);
            SingletonMonoBehavior<AdvertisementManager>.Instance.ShowRate();
        }

        void Update() {
            // Any frame with fewer than two touches restarts the timer, so the three seconds must
            // be continuous.
            if (UnityEngine.Input.touchCount < 2) {
                _unlockTime = 0;
            } else {
                _unlockTime += UnityEngine.Time.deltaTime;
                if (_unlockTime >= 3.0f) {
                    UnityEngine.Debug.Log("unlock level");
                    if (!Core.LocalPushManager.isScreenSnapShotMode) {
                        Core.LocalPushManager.isScreenSnapShotMode = true;
                    }
                    _unlockTime = 0;
                }
            }
        }
    } // class RateTableContent
} // namespace SolneDex.Bubble.Widget
