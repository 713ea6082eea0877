/*
 * Defines the bubble color values and maps each playable color to its display name. Red through
 * Purple run from 1 to 5, Start shares 1 with Red, and End equals MAX_BUBBLE_COLOR (6).
 */
using System;
using UnityEngine;

[System.Serializable]
public struct BubbleColor
{
    public static readonly int MAX_BUBBLE_COLOR = 6;

    public enum Color
    {
        None = 0,

        Start = 1,

        Red = 1,

        Blue = 2,

        Yellow = 3,

        Green = 4,

        Purple = 5,

        End = 6
    }

    /// <summary>
    /// Start and Red share the value 1, so the Start case is what matches Red. None, End and any
    /// other value fall through to null.
    /// </summary>
    static internal string colorToName(Color c)
    {
        switch (c)
        {
            case BubbleColor.Color.Start:
                return "Red";
            case BubbleColor.Color.Blue:
                return "Blue";
            case BubbleColor.Color.Yellow:
                return "Yellow";
            case BubbleColor.Color.Green:
                return "Green";
            case BubbleColor.Color.Purple:
                return "Purple";
        }
        return null;
    }
}
