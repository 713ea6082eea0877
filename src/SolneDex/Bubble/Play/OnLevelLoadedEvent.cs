namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The level's bubbles are placed on the grid.
    /// </summary>
    public struct OnLevelLoadedEvent
    {
    }
}
