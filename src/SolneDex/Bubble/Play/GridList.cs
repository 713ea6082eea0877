using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The level's rows from the roof down, each a list of its items. Empty rows at the bottom are
    /// dropped, so RowCount is one past the lowest row that holds an item (at least the roof row).
    /// </summary>
    public class GridList<T>
    {
        private readonly List<List<T>> _rows = new List<List<T>>();

        public int RowCount
        {
            get { return _rows.Count; }
        }

        public List<T> FirstRow
        {
            get { return Row(0); }
        }

        public List<T> Row(int index)
        {
            while (_rows.Count <= index)
                _rows.Add(new List<T>());
            return _rows[index];
        }

        public void Add(int row, T item)
        {
            Row(row).Add(item);
        }

        public void Remove(int row, T item)
        {
            if (row >= _rows.Count)
                return;
            _rows[row].Remove(item);
            while (_rows.Count > 1 && _rows[_rows.Count - 1].Count == 0)
                _rows.RemoveAt(_rows.Count - 1);
        }

        public void Clear()
        {
            _rows.Clear();
        }
    }
}
