namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The player leaves the level.
    /// </summary>
    public struct OnGameExitEvent
    {
    }
}
