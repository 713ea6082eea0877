using System;
using UnityEngine;
using SolneDex.Bubble.Dialog;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The map's game object: it starts the world map scroller, opens the map's dialogs and shows the
    /// scene's default status bar (the top bar). The map's scroll position is kept for the next visit.
    /// </summary>
    public class LevelGame : MonoBehaviour
    {
        public LevelManagerService levelManager;
        public PipiMap pipiMap;
        public MapScroller mapScroller;
        public LuckyRollManager luckyRollManager;
        public LevelBgLoader levelBgLoader;
        public DialogManager dialogManager;
        public StatusBar statusBar;

        /// <summary>
        /// Called with the visible area whenever the world map scrolls.
        /// </summary>
        public Action<Bounds> scroll;

        void Awake()
        {
            levelManager = LevelManagerService.Instance;
        }

        void Start()
        {
            pipiMap.loadLevelMaps();
            mapScroller.init(this);
            mapScroller.init2();
        }

        void OnDestroy()
        {
            if (mapScroller != null && mapScroller.isInited && mapScroller.container != null)
                pipiMap.recordContentPos(mapScroller.boxCollider2D.transform.position);
        }

        /// <summary>
        /// When the last open dialog closes, the default status bar comes back (not while a level
        /// is being started).
        /// </summary>
        public void registerDialogDismissEvent()
        {
            dialogManager.OnDialogDismissed += onDialogDismissed;
        }

        void onDialogDismissed(Dialog.Dialog dialog)
        {
            if (dialogManager.getVisibledDialogCount() == 0 && !StatusBarManager.IsGameInterface)
                showDefaultSceneSystemBar();
        }

        /// <summary>
        /// The effects on the map follow its scrolling.
        /// </summary>
        public void registerAllEvent()
        {
            foreach (ParticleMap particleMap in pipiMap.GetComponentsInChildren<ParticleMap>(true))
                scroll += particleMap.onScroll;
        }

        public void showDefaultSceneSystemBar()
        {
            statusBar.showFeature((int)StatusBarAnimEvent.Direction.Up, true);
        }

        public void closeDefaultSceneSystemBar()
        {
            statusBar.showFeature((int)StatusBarAnimEvent.Direction.Up, false);
        }

        public void showDialog(DialogInfo info)
        {
            dialogManager.showDialog(info);
        }

        /// <summary>
        /// Opens the play dialog of the level, with the settings the play scene starts it with.
        /// </summary>
        public void showGamePlayDialog(int level)
        {
            PlaySceneEntrySettings settings = new PlaySceneEntrySettings
            {
                LevelIndex = level,
                LevelDefinition = LevelDefinition.Load(level)
            };
            showDialog(new GamePlayDialogInfo(settings));
        }
    }
}
