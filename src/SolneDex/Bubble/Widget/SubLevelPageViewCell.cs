using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

namespace SolneDex.Bubble.Widget
{
    /// <summary>
    /// A page of levels: a button a level, open or locked. A tap on an open level opens its play
    /// dialog.
    /// </summary>
    public class SubLevelPageViewCell : PageViewCell
    {
        public List<Button> levelButtons = new List<Button>();
        public List<Text> levelTexts = new List<Text>();
        public LevelGame levelGame;

        private UIPageView _pageView;
        private List<int> _levels = new List<int>();

        public override void updatePageUI(UIPageView pv, int idx)
        {
            _pageView = pv;
            _levels = pv.GetComponent<SubLevelDataSource>().getPageLevels(idx);
            LevelManagerService levelManager = LevelManagerService.Instance;
            for (int i = 0; i < levelButtons.Count; i++)
            {
                bool hasLevel = i < _levels.Count;
                levelButtons[i].gameObject.SetActive(hasLevel);
                if (!hasLevel)
                    continue;
                levelButtons[i].interactable = !levelManager.getLevelStatus(_levels[i]).isLocked;
                levelTexts[i].text = _levels[i].ToString();
            }
        }

        public void OnLevelClicked(int slot)
        {
            if (!_pageView.Enable || slot >= _levels.Count)
                return;
            int level = _levels[slot];
            if (LevelManagerService.Instance.getLevelStatus(level).isLocked)
                return;
            levelGame.showGamePlayDialog(level);
        }

        /// <summary>
        /// Shows the level opening: turns to its page if it is on another page of the stage, lets its
        /// button pop, then calls onDone with the level.
        /// </summary>
        public void UnlockLevelUp(int level, Action<int> onDone)
        {
            SubLevelPageViewCell cell = this;
            int page = LevelManagerService.Instance.getSubPageIndexByLevelName(level);
            bool inStage = LevelManagerService.Instance.getMapIndexByLevelName(level) == _pageView.GetComponent<SubLevelDataSource>().MainLevelName;
            if (inStage && !_levels.Contains(level) && page < _pageView.getPageCount())
            {
                cell = _pageView.getPages()[page].GetComponent<SubLevelPageViewCell>();
                _pageView.scrollToPage(page);
            }
            cell.updatePageUI(_pageView, cell.getIdx());
            int slot = cell._levels.IndexOf(level);
            if (slot < 0)
            {
                onDone(level);
                return;
            }
            UnityEngine.Transform button = cell.levelButtons[slot].transform;
            DOTween.Sequence().Append(button.DOScale(1.2f, 0.15f)).Append(button.DOScale(1f, 0.15f)).OnComplete(() => onDone(level));
        }
    }
}
