// Stand-in for Spine.ExposedList<T> (Spine runtime): a list whose backing array Items is public.
using System;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[4];
        public int Count;

        public ExposedList<T> Resize(int newSize)
        {
            if (newSize > Items.Length) Array.Resize(ref Items, Math.Max(newSize, Items.Length * 2));
            else if (newSize < Count) Array.Clear(Items, newSize, Count - newSize);
            Count = newSize;
            return this;
        }
    }
}
