using System.Collections;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The rules of the level being played: its mode and target, and the game's state. When the
    /// player may play, the game starts: the level scrolls into place, the shooter loads and the
    /// level's collisions turn on. Once the last shot is fired and has finished, a game still
    /// playing is lost.
    /// </summary>
    public class GameMode : BaseGameService
    {
        public GamePlayTarget m_gamePlayTarget;
        // Not Playing until the game starts.
        public GameState m_curGameState = GameState.Lose;
        public bool m_roofCanBounce;
        public LevelDefinition.GameMode mode;
        public float m_startTime;
        public int m_playerReviveCount;

        private bool _outOfAmmo;

        public override void OnFinishSetup()
        {
            base.OnFinishSetup();
            OnEvent<OnPlayerCanPlayEvent>().Subscribe(OnPlayerCanPlay);
            OnEvent<OnShootBubbleEvent>().Subscribe(OnShootBubble);
        }

        void OnPlayerCanPlay(OnPlayerCanPlayEvent e)
        {
            StartCoroutine(StartGame());
        }

        IEnumerator StartGame()
        {
            var scene = GamePlayScene.Instance;
            m_startTime = Time.time;
            _outOfAmmo = false;
            Publish(new OnGameStartEvent { isRestart = false });
            SetGameState(GameState.Playing);

            scene.levelTransform.EnableCollision = false;
            scene.levelScroll.ScrollLevelOnGameStart();
            while (scene.levelScroll.isScrolling)
                yield return null;
            scene.bubbleShooter.ShowShooter();
            scene.levelTransform.EnableCollision = true;
            scene.envCollider.enableCollision = true;
        }

        void SetGameState(GameState state)
        {
            m_curGameState = state;
            Publish(new OnPlayResultChangedEvent { result = state });
        }

        public void OnOutOfBubbleAmmo()
        {
            _outOfAmmo = true;
        }

        void OnShootBubble(OnShootBubbleEvent e)
        {
            if (e.isFinished && _outOfAmmo && m_curGameState == GameState.Playing)
                SetGameState(GameState.Lose);
        }
    }
}
