using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Widget
{
    /// <summary>
    /// The map's page view: its pages are the cells of its data source, the stage pages (the main
    /// data source) or the level pages of one stage (a sub data source).
    /// </summary>
    public class UIPageView : UIScrollPageView
    {
        [SerializeField]
        private PageViewDataSource _mainDataSource;

        private PageViewDataSource _dataSource;
        private readonly List<PageViewCell> _cells = new List<PageViewCell>();

        /// <summary>
        /// Setting it puts the source's cells in as the pages.
        /// </summary>
        public PageViewDataSource DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                loadPages();
            }
        }

        /// <summary>
        /// Opens the stage pages on the stage; stages count from 1, pages from 0.
        /// </summary>
        public override void Init(int stageIndex = 1)
        {
            DataSource = _mainDataSource;
            base.Init(stageIndex - 1);
        }

        /// <summary>
        /// Shows the page of the current source; the first time it sets the view up on it.
        /// </summary>
        public override void reset(int page = 0, bool isAnim = true)
        {
            if (!IsInited)
            {
                base.Init(page);
                return;
            }
            base.reset(page, isAnim);
        }

        public bool IsSubPageMap()
        {
            return _dataSource != null && _dataSource.DataSourceName == DataSourceType.Sub;
        }

        public PageViewCell getCurPageView()
        {
            int idx = getCurPageIndex();
            return idx >= 0 && idx < _cells.Count ? _cells[idx] : null;
        }

        private void loadPages()
        {
            foreach (PageViewCell cell in _cells)
                cell.gameObject.SetActive(false);
            _cells.Clear();
            getPages().Clear();
            int count = _dataSource.numberOfCellsInPageView(this);
            for (int i = 0; i < count; i++)
            {
                PageViewCell cell = _dataSource.pageCellAtIndex(this, i);
                cell.transform.SetParent(Content, false);
                cell.gameObject.SetActive(true);
                cell.setIdx(i);
                cell.updatePageUI(this, i);
                _cells.Add(cell);
                getPages().Add((RectTransform)cell.transform);
            }
            _doLayoutDirty = true;
        }
    }
}
