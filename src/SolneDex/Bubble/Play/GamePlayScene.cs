using System.Collections;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Root of the play scene and the way its parts find each other. On setup it takes the level
    /// from the entry settings, sets up its services, then loads the level: the bubbles go on the
    /// grid (OnLevelLoadedEvent), the scene is ready (OnGameLoadedEvent), its parts are laid out
    /// for the play area (OnSceneLayoutFinishEvent) and the player may play (OnPlayerCanPlayEvent).
    /// </summary>
    public class GamePlayScene : BaseScene
    {
        public static GamePlayScene Instance;

        public Camera mainCamera;
        public GameObject objectRoot;
        public BubbleEntityFactory prefabFactory;
        public PlaySceneSettings sceneSettings;
        public LevelTransform levelTransform;
        public GameLevel gameLevel;
        public LevelScroll levelScroll;
        public BubbleManager bubbleMananger;
        public BubbleFinder bubbleFinder;
        public LevelModifyManager levelModifyManager;
        public GameMode gameMode;
        public BubbleShooterManager bubbleShooter;
        public BubbleAmmoManager bubbleAmmoManager;
        public BubbleTracker bubbleTracker;
        public BubbleTimerManager bubbleTimerManager;
        public RandomBubbleManager randomBubbleManager;
        public ScoreManager scoreManager;
        public ComboTracker comboTracker;
        public BubbleCollectorManagerBase bubbleCollector;
        public EnvColliderManager envCollider;
        public PlaySceneUI playSceneUI;
        public PlaySceneInventory inventoryBar;
        public BubbleFountain bubbleFountain;

        public override SceneInfo.Type SceneType
        {
            get { return SceneInfo.Type.GamePlay; }
        }

        /// <summary>
        /// True once the level is loaded, until the player leaves it.
        /// </summary>
        public bool IsGameRunning { get; private set; }

        public bool IsPlayerCanPlay { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        public bool CanPlayerShoot()
        {
            return IsPlayerCanPlay && gameMode.m_curGameState == GameState.Playing;
        }

        public override void OnFinishPreSetupScene(SceneSettings settings)
        {
            sceneSettings.UpdateFromSceneSettings(settings as PlaySceneEntrySettings);
            OnEvent<OnGameExitEvent>().Subscribe(OnGameExit);
            base.OnFinishPreSetupScene(settings);
        }

        public override void OnFinishSetupScene()
        {
            base.OnFinishSetupScene();
            StartCoroutine(LoadLevel());
        }

        IEnumerator LoadLevel()
        {
            // One frame first, so every part of the scene has run its Start and listens.
            yield return null;
            gameLevel.LoadLevel(sceneSettings.levelDefinition);
            IsGameRunning = true;
            Publish(new OnLevelLoadedEvent());
            Publish(new OnGameLoadedEvent());

            bubbleCollector.DoLayout();
            bubbleShooter.DoLayout();
            Publish(new OnSceneLayoutFinishEvent());

            IsPlayerCanPlay = true;
            Publish(new OnPlayerCanPlayEvent());
        }

        void OnGameExit(OnGameExitEvent e)
        {
            IsPlayerCanPlay = false;
            IsGameRunning = false;
        }

        public override void OnFinishUnLoadScene()
        {
            OnEvent<OnGameExitEvent>().Unsubscribe(OnGameExit);
            base.OnFinishUnLoadScene();
        }
    }
}
