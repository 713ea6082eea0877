namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// What a shot did to one bubble it hit.
    /// </summary>
    public class BubbleHitResult
    {
        public BubbleLogicEntity bubble;
        public bool IsDamgedByHit;
    }
}
