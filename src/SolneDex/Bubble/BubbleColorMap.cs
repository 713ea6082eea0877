/*
 * Serializable pairing of a bubble color value with the Unity color used to draw it.
 */
using UnityEngine;

namespace SolneDex.Bubble
{
    [System.Serializable]
    public class BubbleColorMap
    {
        public BubbleColor.Color bubbleColor;
        public Color realColor;
    }
}
