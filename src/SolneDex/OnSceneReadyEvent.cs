namespace SolneDex
{
    /// <summary>
    /// Published by a scene once it has finished building; the scene then removes the loading UI.
    /// </summary>
    public struct OnSceneReadyEvent
    {
    }
}
