/*
 * Toggles an animated pop-out menu through a StatusBar. Init must run first: it stores the
 * StatusBar, initialises MenuButtonAnim and subscribes to its completion. openMenuSettingBtn flips
 * the open state, shows the pop circle and the dim layer, plays the animation forward or reversed,
 * and posts OnMenuBtnAnim(true, ...) plus a click event. When the animation completes,
 * OnAnimCompeted hides the circle if the menu is closed and posts OnMenuBtnAnim(false, ...). The
 * other handlers play the button sound and forward their action.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble
{
    public class MenuButton : MonoBehaviour
    {
        StatusBar mStatusbar;
        public DimLayer dimView;
        public GameObject popCircle;

        bool isOpened = false;
        public MenuButtonAnim menuBtnAnim;
        /// <summary>
        /// While set, both the click handler and openMenuSettingBtn refuse to toggle.
        /// </summary>
        private bool mIsLocked = false;       
        internal void Init(StatusBar sb)
        {
            this.mStatusbar = sb;
            this.menuBtnAnim.Init();
            // Each Init call adds another handler, so calling it twice runs OnAnimCompeted twice
            // per animation.
            this.menuBtnAnim.OnCompleted += this.OnAnimCompeted;
          
        }

        void OnAnimCompeted()
        {
            if (!this.isOpened)
            {
                this.popCircle.SetActive(false);
            }
            // The first argument is false here at the end of the animation and true in
            // openMenuSettingBtn at its start; the second carries the new open state.
            this.mStatusbar.sendStatusbarMessage<OnMenuBtnAnim>(new OnMenuBtnAnim(false, this.isOpened));
            this.updateDimVisible(this.isOpened);
        }


        public bool isMenuBtnOpen()
        {
            return this.isOpened;
        }

        public bool isLocked()
        {
            return this.mIsLocked;
        }

        public void lockMenuBtn(bool locked)
        {
            this.mIsLocked = locked;
        }

        /// <summary>
        /// Does nothing when already in the requested state. Otherwise it toggles at speed 5
        /// without a click sound, and openMenuSettingBtn's checks can still refuse the toggle.
        /// </summary>
        public void controlMenuBtn(bool open)
        {
            if (open == this.isOpened)
            {
                return;
            }
            this.openMenuSettingBtn(5);
        }

        public void OnBackBtnClick()
        {
            SingletonMonoBehavior<Audio.AudioManager>.Instance.PlaySound(Audio.SfxSoundType.Sfx_Generic_Button_1);
            this.mStatusbar.sendStatusbarMessage<OnGoBackEvent>(new OnGoBackEvent());
        }

        public void OnFacebookClicked()
        {
            SingletonMonoBehavior<Audio.AudioManager>.Instance.PlaySound(Audio.SfxSoundType.Sfx_Generic_Button_1);

            var bLoggedIn = SingletonMonoBehavior<Facebook.FacebookManager>.Instance.IsLoggedIn;
            var facebookRateDialogInfo = new Dialog.FacebookRateDialogInfo(bLoggedIn, 10);
            this.mStatusbar.sendStatusbarMessage<OnShowDialogUIEvent>(new OnShowDialogUIEvent(facebookRateDialogInfo));

          
        }

        public void OnLeadBoardsClicked()
        {
            SingletonMonoBehavior<Audio.AudioManager>.Instance.PlaySound(Audio.SfxSoundType.Sfx_Generic_Button_1);
            AN_LeaderboardsProxy.showLeaderboardsRequested();
        }

        /// <summary>
        /// Refuses when inactive, locked, mid-animation or without a StatusBar; in each of those
        /// cases isOpened stays unchanged.
        /// </summary>
        private void openMenuSettingBtn(float speed = 1)
        {
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            if (this.isLocked())
            {
                return;
            }
            if (this.menuBtnAnim.isAnimRunning())
            {
                return;
            }
            if (this.mStatusbar != null)
            {
                this.isOpened = !this.isOpened;
                if (this.isOpened)
                {
                    this.popCircle.SetActive(true);
                }
                this.updateDimVisible(this.isOpened);
                if (this.isOpened)
                {
                    // Opening runs at half the given speed, so 1 becomes 0.5 and 5 becomes 2.5;
                    // closing keeps it.
                    speed = speed / 2;
                }
                // Closing plays the animation in reverse.
                this.menuBtnAnim.setReverse(!this.isOpened, speed);
                this.menuBtnAnim.play();

                this.mStatusbar.sendStatusbarMessage<OnMenuBtnAnim>(new OnMenuBtnAnim(true, this.isOpened));

                this.mStatusbar.sendStatusbarMessage<OnMenuButtonClickedEvent>(new OnMenuButtonClickedEvent(this.isOpened));
            }
        }

        public void OnMenuSettingClick()
        {
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            // Checked here as well so that no click sound plays when the button is inactive or
            // locked.
            if (this.isLocked())
            {
                return;
            }
            SingletonMonoBehavior<Audio.AudioManager>.Instance.PlaySound(Audio.SfxSoundType.Sfx_Generic_Button_1);
            this.openMenuSettingBtn();
        }

        public Vector2 GetExpandTopPos()
        {
            Vector2 topMaxPos = Vector2.zero;
            if (this.popCircle != null)
            {
                var popCircleRectTransform = this.popCircle.GetComponent<RectTransform>();
                // The rect height is divided by 100 to get world units; a circle at y 1 with a
                // height of 300 gives 1 + 3 + 0.2 = 4.2. Without popCircle the result is
                // Vector2.zero.
                var y = popCircleRectTransform.position.y + popCircleRectTransform.rect.height / 100 + 0.2f;
                var x = popCircleRectTransform.position.x;
                topMaxPos = new Vector2(x, y);
            }
            return topMaxPos;
        }

        void updateDimVisible(bool isVisible)
        {
            if (this.dimView != null)
            {
                if (isVisible)
                {
                    this.dimView.showDim(false);
                }
                else
                {
                    this.dimView.hidDim();
                }
            }
        }
    }
}
