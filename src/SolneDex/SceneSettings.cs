namespace SolneDex
{
    /// <summary>
    /// Data handed to a scene when it is entered; null when it is entered with none.
    /// </summary>
    public class SceneSettings
    {
    }
}
