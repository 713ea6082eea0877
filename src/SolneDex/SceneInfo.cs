namespace SolneDex
{
    /// <summary>
    /// The scenes of the game. A scene is loaded under the name of its type.
    /// </summary>
    public class SceneInfo
    {
        public enum Type
        {
            MainMenu,
            Level,
            GamePlay,
        }
    }
}
