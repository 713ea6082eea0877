/*
 * Rebuilds the challenge rows each time the tab resumes and drops a row when it is claimed. _items
 * and infoList are kept parallel, with one entry per shown row at the same index, and
 * removeListItemInfo relies on that.
 */
using System.Collections.Generic;
using SolneDex.Bubble.Widget;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The challenge tab: a row for each star milestone not claimed yet, with the stars the player
    /// holds over all levels. A claimed row leaves the list.
    /// </summary>
    public class ChallengeTableViewContent : TableViewContent
    {
        public UIChallengeListItem itemTemplate;
        public List<ChallengeGameStarsInfo> infoList = new List<ChallengeGameStarsInfo>();

        private readonly List<UIChallengeListItem> _items = new List<UIChallengeListItem>();

        public override void OnResume()
        {
            base.OnResume();
            // Old rows are destroyed and both lists cleared first, so resuming twice never shows
            // duplicates.
            foreach (UIChallengeListItem item in _items)
                Destroy(item.gameObject);
            _items.Clear();
            infoList.Clear();

            PlayerProfile player = SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer();
            // Counted once and passed to every row.
            int stars = getTotalStars();
            foreach (ChallengeGameStarsInfo info in ResourceManager.Instance.getChallengeStarsInfo())
            {
                if (player.IsReceivedChallengeStar(info.requestStars))
                    continue;
                UIChallengeListItem item = itemTemplate.Clone();
                item.UpdateUI(this, info, stars);
                infoList.Add(info);
                _items.Add(item);
            }
        }

        private static int getTotalStars()
        {
            LevelManagerService levelManager = LevelManagerService.Instance;
            int stars = 0;
            // Sums stars from level 1 up to the first level that is not available; with levels 1
            // to 3 available holding 3, 2 and 0 stars it returns 5, and it returns 0 if level 1 is
            // not available.
            for (int level = 1; levelManager.isAvailableLevel(level); level++)
                stars += levelManager.getLevelStatus(level).stars;
            return stars;
        }

        public void removeListItemInfo(UIChallengeListItem item)
        {
            int idx = _items.IndexOf(item);
            // An item that is not in the list is ignored.
            if (idx < 0)
                return;
            _items.RemoveAt(idx);
            infoList.RemoveAt(idx);
            Destroy(item.gameObject);
        }
    }
}
