/*
 * Shows a challenge row's name and whether its star goal has been reached. If it has, the progress
 * bar is hidden and the receive button is enabled with its original sprite. If not, the button is
 * disabled and shows mDisableImage, while the bar shows current stars out of the required stars.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Dialog
{
    public class UIChallengeMidPanel : MonoBehaviour
    {
        public TextMeshProUGUI mPropName;
        public UIDialogProgressBar mProcessBar;
        public Button mReceiveBtn;

        public Sprite mDisableImage;
        private Sprite mOrgImage;

        public void UpdateUI(string name, int curStars, int maxStars)
        {
            // The button's own sprite is captured on the first call. overrideSprite is used below,
            // so the underlying sprite itself stays intact for restoring.
            if (mOrgImage == null)
            {
                mOrgImage = mReceiveBtn.image.sprite;
            }
            mPropName.text = name;
            // For example, 5 of 5 stars makes the row claimable, while 4 of 5 keeps the button
            // disabled and shows the bar at 4/5.
            bool tCanReceive = curStars >= maxStars;
            mProcessBar.transform.parent.gameObject.SetActive(!tCanReceive);
            mReceiveBtn.gameObject.SetActive(true);
            mReceiveBtn.image.overrideSprite = tCanReceive ? mOrgImage : mDisableImage;
            mReceiveBtn.interactable = tCanReceive;
            mReceiveBtn.transform.GetChild(0).gameObject.SetActive(tCanReceive);
            if(!tCanReceive)
            {
                mProcessBar.setupMax(maxStars);
                mProcessBar.ProgressValue = curStars;
            }
        }
    }
}
