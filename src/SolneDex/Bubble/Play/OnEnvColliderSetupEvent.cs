namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The walls, the roof and the triggers are placed for the level.
    /// </summary>
    public struct OnEnvColliderSetupEvent
    {
    }
}
