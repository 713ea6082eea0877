using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The rules of the level being played: its mode and target, and the game's state. When the
    /// player may play, the game starts with the start cut scene. The game is won once the target is
    /// acquired (the bubbles still on the board then drop) and lost when the last shot has finished
    /// and the board has settled without it; each outcome runs its cut scene. The status bar's back
    /// button during play runs the surrender cut scene.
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

        [SerializeField]
        private PlaySceneCutSceneManager _cutSceneManager;

        private bool _outOfAmmo;

        public override void OnFinishSetup()
        {
            base.OnFinishSetup();
            OnEvent<OnPlayerCanPlayEvent>().Subscribe(OnPlayerCanPlay);
            OnEvent<OnShootBubbleEvent>().Subscribe(OnShootBubble);
            OnEvent<OnGoBackEvent>().Subscribe(OnGoBack);
        }

        void OnPlayerCanPlay(OnPlayerCanPlayEvent e)
        {
            StartGame(false);
        }

        void StartGame(bool isRestart)
        {
            m_startTime = Time.time;
            _outOfAmmo = false;
            Publish(new OnGameStartEvent { isRestart = isRestart });
            SetGameState(GameState.Playing, false);
            _cutSceneManager.RunCutScene(PlaySceneCutSceneManager.CutSceneType.OnGameStart);
        }

        void SetGameState(GameState state, bool isRevive)
        {
            m_curGameState = state;
            Publish(new OnPlayResultChangedEvent { result = state, isRevive = isRevive });
        }

        void Update()
        {
            if (m_curGameState == GameState.Playing && m_gamePlayTarget.isTargetAcquired)
            {
                SetGameState(GameState.Win, false);
                DropAllBubbles();
                _cutSceneManager.RunCutScene(PlaySceneCutSceneManager.CutSceneType.OnGameWin);
            }
        }

        /// <summary>
        /// The bubbles left on the board fall, so the win cut scene finds it cleared.
        /// </summary>
        void DropAllBubbles()
        {
            var gridList = GamePlayScene.Instance.gameLevel.levelData.gridList;
            var bubbles = new List<BubbleLogicEntity>();
            for (int row = 0; row < gridList.RowCount; row++)
            {
                foreach (var item in gridList.Row(row))
                {
                    if (item.head == null && item.m_bubbleLogic != null && item.m_bubbleLogic.m_isAlive)
                        bubbles.Add(item.m_bubbleLogic);
                }
            }
            foreach (var bubble in bubbles)
                bubble.Hang();
        }

        public void OnOutOfBubbleAmmo()
        {
            _outOfAmmo = true;
        }

        void OnShootBubble(OnShootBubbleEvent e)
        {
            if (e.isFinished && _outOfAmmo && m_curGameState == GameState.Playing)
                StartCoroutine(CheckOutOfAmmo());
        }

        /// <summary>
        /// The last shot's matches and drops run out first: a target they reach wins instead.
        /// </summary>
        IEnumerator CheckOutOfAmmo()
        {
            Transform hangRoot = GamePlayScene.Instance.levelTransform.hangRoot.transform;
            yield return new WaitForSeconds(0.5f);
            while (hangRoot.childCount > 0)
                yield return null;
            if (_outOfAmmo && m_curGameState == GameState.Playing)
            {
                SetGameState(GameState.Lose, false);
                _cutSceneManager.RunCutScene(PlaySceneCutSceneManager.CutSceneType.OnGameLose);
            }
        }

        void OnGoBack(OnGoBackEvent e)
        {
            if (m_curGameState == GameState.Playing && !_cutSceneManager.IsCutSceneRuning)
                _cutSceneManager.RunCutScene(PlaySceneCutSceneManager.CutSceneType.OnGameSurrender);
        }

        public void OnGameSurrender()
        {
            SetGameState(GameState.Surrender, false);
        }

        /// <summary>
        /// Replenishment goes on with the shots given; Restart plays the reloaded level from its start.
        /// </summary>
        public void OnRevive(ReviveReason reason)
        {
            if (reason == ReviveReason.Restart)
            {
                StartGame(true);
                return;
            }
            m_playerReviveCount++;
            _outOfAmmo = false;
            SetGameState(GameState.Playing, true);
        }
    }
}
