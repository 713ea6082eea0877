namespace SolneDex.Bubble
{
    /// <summary>
    /// Settings of the map scene when it is entered from a played level.
    /// </summary>
    public class LevelSceneSettings : SceneSettings
    {
        public GamePlayResult gamePlayResult;
    }
}
