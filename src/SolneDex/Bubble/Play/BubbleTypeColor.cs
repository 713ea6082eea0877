/*
 * A value pairing a bubble type with a colour; two are equal only when both parts match.
 */
namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A bubble kind: its type and its colour (None for colourless kinds).
    /// </summary>
    public struct BubbleTypeColor
    {
        public BubbleType.Type type;
        public BubbleColor.Color color;

        public static readonly BubbleTypeColor None = new BubbleTypeColor(BubbleType.Type.None, BubbleColor.Color.None);

        /// <summary>
        /// Makes a colourless kind, so ToString on RegularBubble made this way gives
        /// "RegularBubble:None".
        /// </summary>
        public BubbleTypeColor(BubbleType.Type type)
        {
            this.type = type;
            this.color = BubbleColor.Color.None;
        }

        public BubbleTypeColor(BubbleType.Type type, BubbleColor.Color color)
        {
            this.type = type;
            this.color = color;
        }

        public static bool operator ==(BubbleTypeColor a, BubbleTypeColor b)
        {
            return a.type == b.type && a.color == b.color;
        }

        public static bool operator !=(BubbleTypeColor a, BubbleTypeColor b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // A boxed value of another type, or null, is never equal.
            return obj is BubbleTypeColor && (BubbleTypeColor)obj == this;
        }

        public override int GetHashCode()
        {
            // Type 2 with colour 3 hashes to 35; equal values always hash alike.
            return (int)type * 16 + (int)color;
        }

        public override string ToString()
        {
            return type + ":" + color;
        }
    }
}
