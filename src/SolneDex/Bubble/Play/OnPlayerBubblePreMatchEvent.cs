namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A player bubble attached and its match is known, before anything is killed.
    /// </summary>
    public struct OnPlayerBubblePreMatchEvent
    {
        public BubbleLogicEntity bubble;
        public System.Collections.Generic.List<BubbleHitResult> hitResults;
        public bool hasMatch;
        public bool hasTargetDamaged;
        public System.Collections.Generic.List<BubbleLogicEntity> matchResult;
    }
}
