using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The occupied cells of the level. A bubble of several cells has its head item and one body
    /// item per other cell here, so every cell it covers counts as taken. gridList holds the items
    /// by row, the roof row (Y 0) first.
    /// </summary>
    public class LevelData
    {
        private readonly Dictionary<HexPoint, BubbleItem> _cells = new Dictionary<HexPoint, BubbleItem>();
        public GridList<BubbleItem> gridList = new GridList<BubbleItem>();

        /// <summary>
        /// Null for an empty cell.
        /// </summary>
        public BubbleItem GetLevelItemInfo(HexPoint point)
        {
            BubbleItem item;
            return _cells.TryGetValue(point, out item) ? item : null;
        }

        public void AddItem(BubbleItem item)
        {
            _cells[item.hexPoint] = item;
            gridList.Add(-item.hexPoint.Y, item);
        }

        public void RemoveItem(BubbleItem item)
        {
            BubbleItem held;
            if (_cells.TryGetValue(item.hexPoint, out held) && held == item)
            {
                _cells.Remove(item.hexPoint);
                gridList.Remove(-item.hexPoint.Y, item);
            }
        }

        public BubbleItem CreateItemBody(HexPoint point)
        {
            var body = new BubbleItem();
            body.hexPoint = point;
            AddItem(body);
            return body;
        }

        public void RemoveBubbleBody(BubbleItem body)
        {
            RemoveItem(body);
        }

        public void Clear()
        {
            _cells.Clear();
            gridList.Clear();
        }
    }
}
