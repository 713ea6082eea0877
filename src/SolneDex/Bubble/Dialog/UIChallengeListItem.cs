/*
 * Controls one row of the challenge reward list. UpdateUI fills the reward icon and count and the
 * name/progress panel from a ChallengeGameStarsInfo, and it remembers the table content that owns
 * the row. When the receive button is clicked, the row records the claimed star threshold in the
 * player profile, adds the reward to the inventory, and reports it to analytics. It then clears
 * its info so further clicks do nothing and slides the prop item along a path. When that tween
 * completes, OnDestory asks the table content to drop this row, so UpdateUI must have run before a
 * claim.
 */
using SolneDex.Analytics;
using SolneDex.Bubble.Audio;
using SolneDex.Bubble.GameRuntimeData;
using SolneDex.Bubble.Widget;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Dialog
{
    public class UIChallengeListItem : MonoBehaviour
    {
        public UIChallengeMidPanel mMidPanel;
        public UIDialogProp mRightProp;
        public RectTransform mPropItem;
        public ChallengeGameStarsInfo mItemInfo;
        private ChallengeTableViewContent mTableViewContent;

        public float getHeigh()
        {
            // Reports the height the layout system is asked to give the row, not the row's current
            // rect height.
            return GetComponent<LayoutElement>().preferredHeight;
        }

        public UIChallengeListItem Clone()
        {
            // The copy is created at the origin and then attached to this row's parent with
            // worldPositionStays false, so it keeps its local transform values and becomes a
            // sibling of this row.
            UIChallengeListItem tClone = Instantiate(this, Vector3.zero, Quaternion.identity);
            tClone.gameObject.SetActive(false);
            tClone.transform.SetParent(this.transform.parent, false);
            tClone.gameObject.SetActive(true);
            return tClone;
        }

        public void UpdateUI(ChallengeTableViewContent tableViewContent, ChallengeGameStarsInfo info, int curStars)
        {
            mRightProp.UpdatePropUI(info.img, info.rewardNumber);
            mMidPanel.UpdateUI(info.desc, curStars, info.requestStars);
            // Setting mItemInfo here is what makes the receive button claimable again.
            // mTableViewContent is needed later by OnDestory.
            mItemInfo = info;
            mTableViewContent = tableViewContent;
        }

        public void OnDestory()
        {
            mTableViewContent.removeListItemInfo(this);
        }

        public void OnReceiveBtnClicked()
        {
            // mItemInfo is null before UpdateUI and after a claim, so repeated clicks cannot grant
            // the reward twice.
            if (mItemInfo == null)
            {
                return;
            }

            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(Audio.SfxSoundType.Sfx_Generic_Button_1);
            PlayerProfile tProfile = SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer();
            tProfile.SaveReceivedChallengeStar(mItemInfo.requestStars);

            tProfile.m_inventory.AddItem(mItemInfo.rewardName, mItemInfo.rewardNumber);

            GameAnalyticsManager tAnalyticsManager = SingletonMonoBehavior<GameAnalyticsManager>.Instance;
            // Coin rewards are reported with the amount only. Other rewards, unless they are None,
            // are reported with a per-unit coin price.
            if (mItemInfo.rewardName == InventoryItemType.Name.Coin)
            {
                tAnalyticsManager.ExtraBonus(mItemInfo.rewardNumber,3);
            }
            else if (mItemInfo.rewardName != InventoryItemType.Name.None)
            {
                ReplenishmentPropsInfo tPropsItem = SingletonMonoBehavior<ResourceManager>.Instance.getSalePropsInfo().getInfoByName(mItemInfo.rewardName);
                int tPrice = 1;
                if (tPropsItem != null)
                {
                    // Integer division gives the unit price, for example 100 coins for 3 items
                    // gives 33. The price stays 1 when the sale table has no entry for the reward.
                    tPrice = tPropsItem.spentCoin / tPropsItem.replenishmentNumber;
                }
                tAnalyticsManager.ExtraBonus(InventoryItemType.TypeToName(mItemInfo.rewardName), mItemInfo.rewardNumber, tPrice, 3);
            }

            // The info is cleared before the tween starts, so a click during the 0.7 s slide
            // returns early.
            mItemInfo = null;
            doReceivedAnim();
        }

        private void doReceivedAnim()
        {

            Vector3[] paths = new Vector3[2];
            Vector3 tItemPos = mPropItem.position;

            // The prop moves horizontally from world x -2.80 to 5.29 while keeping its current y
            // and z. After the OutQuart Catmull-Rom tween finishes, OnDestory removes the row.
            paths[0] = new Vector3(-2.80f, tItemPos.y, tItemPos.z);
            paths[1] = new Vector3(5.29f, tItemPos.y, tItemPos.z);

            mPropItem.DOPath(paths, 0.7f, DG.Tweening.PathType.CatmullRom, DG.Tweening.PathMode.Full3D).SetEase(DG.Tweening.Ease.OutQuart).OnComplete(OnDestory);
        }
    }
}
