namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A player bubble's match has run.
    /// </summary>
    public struct OnPlayerBubblePostMatchEvent
    {
        public BubbleLogicEntity bubble;
        public System.Collections.Generic.List<BubbleHitResult> hitResults;
        public bool hasMatch;
        public bool hasTargetDamaged;
        public System.Collections.Generic.List<BubbleLogicEntity> matchResult;
    }
}
