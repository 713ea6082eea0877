using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Draws items by weight. An item added with weight 0 takes an equal share of what the other
    /// weights leave, so items all added with 0 are equally likely. UpdateProbability must run
    /// after adding or removing.
    /// </summary>
    public class ShuffleRandom<T>
    {
        private readonly List<T> _items = new List<T>();
        private readonly List<float> _weights = new List<float>();
        /// <summary>
        /// The running sum of the items' probabilities, one per item.
        /// </summary>
        public List<float> m_probabilites = new List<float>();

        public void AddItem(T item, float probability)
        {
            _items.Add(item);
            _weights.Add(probability);
        }

        public bool RemoveItem(T item)
        {
            int index = _items.IndexOf(item);
            if (index < 0)
                return false;
            _items.RemoveAt(index);
            _weights.RemoveAt(index);
            return true;
        }

        public bool HasUserItem(T item)
        {
            return _items.Contains(item);
        }

        public void UpdateProbability()
        {
            float given = 0f;
            int shared = 0;
            foreach (float w in _weights)
            {
                given += w;
                if (w <= 0f)
                    shared++;
            }
            float share = shared > 0 ? Mathf.Max(0f, 1f - given) / shared : 0f;
            float total = given + share * shared;
            m_probabilites.Clear();
            float sum = 0f;
            foreach (float w in _weights)
            {
                sum += (w > 0f ? w : share) / total;
                m_probabilites.Add(sum);
            }
        }

        public T NextItem()
        {
            if (_items.Count == 0)
                return default(T);
            float r = Random.value;
            for (int i = 0; i < m_probabilites.Count; i++)
            {
                if (r < m_probabilites[i])
                    return _items[i];
            }
            return _items[_items.Count - 1];
        }
    }
}
