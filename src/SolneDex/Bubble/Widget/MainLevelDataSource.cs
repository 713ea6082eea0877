/*
 * Supplies the stage pages of a UIPageView. The page count is read from LevelManagerService. Cells
 * are made from cellPrefab on first request and kept by index, so asking for the same index again
 * returns the same cell.
 */
using System.Collections.Generic;

namespace SolneDex.Bubble.Widget
{
    /// <summary>
    /// The stage pages: one cell a stage, made from the cell prefab.
    /// </summary>
    public class MainLevelDataSource : PageViewDataSource
    {
        public MainLevelPageViewCell cellPrefab;

        private readonly List<MainLevelPageViewCell> _cells = new List<MainLevelPageViewCell>();

        public override DataSourceType DataSourceName
        {
            get { return DataSourceType.Main; }
        }

        public override int numberOfCellsInPageView(UIPageView pageView)
        {
            LevelManagerService levelManager = LevelManagerService.Instance;
            int stages = 0;
            // The count is the map index of the last available level, found by stepping up from
            // level 1. If level 1 is not available, the count stays 0.
            for (int level = 1; levelManager.isAvailableLevel(level); level++)
                stages = levelManager.getMapIndexByLevelName(level);
            return stages;
        }

        public override PageViewCell pageCellAtIndex(UIPageView pageView, int idx)
        {
            while (_cells.Count <= idx)
                _cells.Add(Instantiate(cellPrefab));
            return _cells[idx];
        }
    }
}
