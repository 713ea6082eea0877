namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Covers a bubble can carry, one bit each in BubbleLogicEntity.Attr.
    /// </summary>
    public enum BubbleAttrType : uint
    {
        Cloud = 1,
        Ice = 2,
    }
}
