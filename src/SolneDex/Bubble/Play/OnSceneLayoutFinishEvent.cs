namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The play scene's parts are laid out for the level's play area.
    /// </summary>
    public struct OnSceneLayoutFinishEvent
    {
    }
}
