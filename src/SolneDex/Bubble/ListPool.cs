using System.Collections.Generic;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Reuses lists to avoid garbage. A released list is cleared and handed out again by Get.
    /// </summary>
    public static class ListPool<T>
    {
        private static readonly Stack<List<T>> _pool = new Stack<List<T>>();

        public static List<T> Get()
        {
            return _pool.Count > 0 ? _pool.Pop() : new List<T>();
        }

        public static void Release(List<T> list)
        {
            list.Clear();
            _pool.Push(list);
        }
    }
}
