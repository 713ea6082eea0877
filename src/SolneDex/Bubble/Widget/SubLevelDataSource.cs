using System.Collections.Generic;

namespace SolneDex.Bubble.Widget
{
    /// <summary>
    /// The level pages of one stage (MainLevelName, 1-based): one cell a page of levels, made from
    /// the cell prefab.
    /// </summary>
    public class SubLevelDataSource : PageViewDataSource
    {
        public SubLevelPageViewCell cellPrefab;
        public int MainLevelName;

        private readonly List<int> _levels = new List<int>();
        private readonly List<SubLevelPageViewCell> _cells = new List<SubLevelPageViewCell>();

        public override DataSourceType DataSourceName
        {
            get { return DataSourceType.Sub; }
        }

        /// <summary>
        /// Called when the level pages of the stage open: takes the stage's levels.
        /// </summary>
        public void EntrySubLevelSceneCallback()
        {
            LevelManagerService levelManager = LevelManagerService.Instance;
            _levels.Clear();
            for (int level = 1; levelManager.isAvailableLevel(level); level++)
            {
                if (levelManager.getMapIndexByLevelName(level) == MainLevelName)
                    _levels.Add(level);
            }
        }

        public List<int> getPageLevels(int page)
        {
            return _levels.FindAll(level => LevelManagerService.Instance.getSubPageIndexByLevelName(level) == page);
        }

        public override int numberOfCellsInPageView(UIPageView pageView)
        {
            if (_levels.Count == 0)
                return 0;
            return LevelManagerService.Instance.getSubPageIndexByLevelName(_levels[_levels.Count - 1]) + 1;
        }

        public override PageViewCell pageCellAtIndex(UIPageView pageView, int idx)
        {
            while (_cells.Count <= idx)
                _cells.Add(Instantiate(cellPrefab));
            return _cells[idx];
        }
    }
}
