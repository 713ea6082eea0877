namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The BubbleAttrType bits as masks for BubbleLogicEntity.HasAttrFlag.
    /// </summary>
    public static class BubbleAttrFlag
    {
        public const uint Cloud = (uint)BubbleAttrType.Cloud;
        public const uint Ice = (uint)BubbleAttrType.Ice;
    }
}
