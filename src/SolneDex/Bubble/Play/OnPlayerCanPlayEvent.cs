namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// From now on the player may play the level.
    /// </summary>
    public struct OnPlayerCanPlayEvent
    {
    }
}
