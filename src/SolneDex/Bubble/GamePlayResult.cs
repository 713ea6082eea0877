namespace SolneDex.Bubble
{
    /// <summary>
    /// The outcome of one level, handed back to the map through LevelSceneSettings.
    /// </summary>
    public class GamePlayResult
    {
        public GamePlayResultType playStatus;
        public int levelName;
        public int score;
        public int stars;

        public bool isWin()
        {
            return playStatus == GamePlayResultType.Win;
        }
    }
}
