namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The play scene is loaded and its level set up.
    /// </summary>
    public struct OnGameLoadedEvent
    {
    }
}
