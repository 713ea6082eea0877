/*
 * Holds the level's colours and picks one at random, with each colour equally likely.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The colours the level plays with, in the level's order.
    /// </summary>
    public class RandomBubbleManager : MonoBehaviour
    {
        public List<BubbleColor.Color> usedColor = new List<BubbleColor.Color>();
        public BubbleColor.Color[] usedColorOrder = new BubbleColor.Color[0];
        public int usedColorCount;

        internal void SetColors(List<BubbleColor.Color> colors)
        {
            // A copy, so later changes to the caller's list leave these fields alone; the order
            // array and the count are rebuilt with it.
            usedColor = new List<BubbleColor.Color>(colors);
            usedColorOrder = usedColor.ToArray();
            usedColorCount = usedColorOrder.Length;
        }

        public BubbleColor.Color getRandomColor()
        {
            if (usedColorCount == 0)
                return BubbleColor.Color.None;
            // The int Range excludes its upper end, so with three colours it returns index 0, 1 or
            // 2.
            return usedColorOrder[Random.Range(0, usedColorCount)];
        }
    }
}
