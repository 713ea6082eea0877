/*
 * Shared enums and small structs for text rendering: overflow, masking and texture mapping modes,
 * render flags, tag units and types, parsed tag attribute records, page info and sprite info. The
 * structs hold only ints and floats, so they copy by value and default to all zeros.
 */
using UnityEngine;
using UnityEngine.Events;

using System;
using System.Runtime.CompilerServices;


namespace TMPro
{
    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page }
    public enum MaskingTypes { MaskOff, MaskHard, MaskSoft }
    public enum MaskingOffsetMode { Percentage, Pixel }

    /// <summary>
    /// Render is 0, so it is the value when no other flag is set; DontRender | GetPreferredSizes is
    /// 3.
    /// </summary>
    [Flags] public enum TextRenderFlags { Render = 0, DontRender = 1, GetPreferredSizes = 2 }
    public enum TextureMappingOptions { Character, Line, Paragraph, MatchAspect }
    public enum Compute_DistanceTransform_EventTypes { Processing, Completed }

    public enum TMP_TextElementType { Character, Sprite }

    public struct XML_TagAttribute
    {
        public int nameHashCode;
        public int valueStartIndex;
        public int valueDecimalIndex;
        public int valueLength;
        public int valueHashCode;
    }

    public struct TagAttribute
    {
        public int startIndex;
        public int length;
        public int hashCode;
    }

    [Flags] public enum TagUnits { Pixels = 0, FontUnits = 1, Percentage = 2 }
    /// <summary>
    /// The flag values 1, 2 and 4 combine, so NumericalValue | ColorValue is 5, and None is 0.
    /// </summary>
    [Flags] public enum TagType { None = 0, NumericalValue = 1, StringValue = 2, ColorValue = 4 }





    /// <summary>
    /// Information about the individual pages of the text object
    /// </summary>
    public struct TMP_PageInfo
    {
        public int firstCharacterIndex;
        public int lastCharacterIndex;
        public float ascender;
        public float baseLine;
        public float descender;
    }


    /// <summary>
    /// Sprite Info including link to source texture.
    /// </summary>
    public struct TMP_SpriteInfo
    {
        public int spriteIndex;
        public int characterIndex;
        public int vertexIndex;
    }
}
