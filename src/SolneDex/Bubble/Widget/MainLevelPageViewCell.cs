/*
 * Shows one stage page: its number (idx + 1) and whether that stage's map is locked. When an open
 * stage is tapped, the same page view switches to the SubLevelDataSource found on it, set to that
 * stage, and resets to page 0. updatePageUI must run before a tap, because the tap handler uses
 * the page view it stores.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Widget
{
    /// <summary>
    /// A stage page: its number and lock. A tap on an open stage opens its level pages.
    /// </summary>
    public class MainLevelPageViewCell : PageViewCell
    {
        public Text stageText;
        public GameObject lockIcon;

        private UIPageView _pageView;

        public override void updatePageUI(UIPageView pv, int idx)
        {
            _pageView = pv;
            int stage = idx + 1;
            stageText.text = stage.ToString();
            lockIcon.SetActive(LevelManagerService.Instance.isLockedMap(stage));
        }

        public void OnStageClicked()
        {
            int stage = getIdx() + 1;
            if (!_pageView.Enable || LevelManagerService.Instance.isLockedMap(stage))
                return;
            SubLevelDataSource subLevelDataSource = _pageView.GetComponent<SubLevelDataSource>();
            subLevelDataSource.MainLevelName = stage;
            subLevelDataSource.EntrySubLevelSceneCallback();
            _pageView.DataSource = subLevelDataSource;
            _pageView.reset(0, true);
        }
    }
}
