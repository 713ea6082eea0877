namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The level's score, shown by the play UI's score display. A new game starts from 0.
    /// </summary>
    public class ScoreManager : BaseGameService
    {
        public int Score;

        public override void OnFinishSetup()
        {
            base.OnFinishSetup();
            OnEvent<OnGameStartEvent>().Subscribe(OnGameStart);
        }

        void OnGameStart(OnGameStartEvent e)
        {
            Score = 0;
            GamePlayScene.Instance.playSceneUI.uiScore.SetScore(Score, false);
        }

        public void AddScore(int score)
        {
            Score += score;
            GamePlayScene.Instance.playSceneUI.uiScore.SetScore(Score);
        }
    }
}
