/*
 * Runs the level-map scene that the player sees after leaving a level or arriving from another
 * screen. OnFinishPreSetupScene caches the service singletons, records a winning result and places
 * the page view. OnFinishSetupScene then starts timed coroutines for the loading UI, push-driven
 * dialogs and the unlock sequence. prepGamePlayerMove shows rating, unlocked-prop and lucky-roll
 * dialogs one at a time. Each wait ends on a flag that onDialogResultHandler sets when that dialog
 * reports a result, and then the unlock animation for the next level plays. Confirming the
 * start-game dialog loads the GamePlay scene through ShowLevelScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SolneDex.Core;
using SolneDex.Analytics;
using SolneDex.Bubble.Widget;
using SolneDex.Bubble.Facebook;
using SolneDex.Bubble.Audio;
using SolneDex.Bubble.Dialog;
using SolneDex.Advertisement;

namespace SolneDex.Bubble
{
    public class LevelScene : BaseScene
    {
        public GameObject EventSystem;

        /// <summary>
        /// Awake assigns the latest LevelScene here, and SetupPageView and prepGamePlayerMove
        /// publish events and show dialogs through it.
        /// </summary>
        public static LevelScene Instance;

        public float bottomOffset = 76.0f;

        /// <summary>
        /// Holds the settings passed in on entry. When it is null the scene was opened without a
        /// play result, and handlePlayResult, prepGamePlayerMove, handlePushType and SetupPageView
        /// all branch on that; otherwise they cast it to LevelSceneSettings to read the
        /// GamePlayResult.
        /// </summary>
        private SceneSettings _curSceneSetting;
        public LevelGame levelGame;

        [SerializeField]
        private Camera _mainCamera;
        [SerializeField]
        private SpriteRenderer backgroundSprite;

        [SerializeField]
        private UIPageView _PageView;
        [SerializeField]
        private CanvasGroup _storeLineCanvas;

        [SerializeField]
        StatusBarManager _statusbarMsg;
        [SerializeField]
        SolneDex.Bubble.Dialog.DialogManager _dialogMsg;
        FacebookManager facebookManager;
        ResourceManager gameResourceManager;
        LocalPushManager localPushManager;
        LevelManagerService levelManager;
        PlayerProfile playerProfile;
        /// <summary>
        /// Set true only when prepGamePlayerMove shows the first-pass lucky roll dialog, so
        /// cancelling a lucky roll dialog opened from a push does not release that wait.
        /// </summary>
        bool _isFirstPassLuckyRollLevel = false;

        /// <summary>
        /// Wait flags: prepGamePlayerMove clears one just before showing its dialog and polls it
        /// every frame until onDialogResultHandler sets it for that dialog type.
        /// </summary>
        private bool _IsEvalateRate = false;
        private bool _IsUnlockProp = false;
        private bool _IsUnlockFriend = false;
        private bool _IsPassFirstLuckyRoll = false;

        public Camera mainCamera { get { return _mainCamera; } }
        public UIPageView PageView { get { return _PageView; } }

        public override SceneInfo.Type SceneType
        {
            get { return SceneInfo.Type.Level; }
        }

        /// <summary>
        /// The dialog-result subscription made here is what ends the waiting loops in
        /// prepGamePlayerMove.
        /// </summary>
        void Awake()
        {
            Instance = this;

            OnEvent<OnDialogResultEvent>().Subscribe(onDialogResultHandler);
            OnEvent<OnGoBackEvent>().Subscribe(OnGoBackEventHandle);


            levelGame.registerDialogDismissEvent();
        }

        /// <summary>
        /// handlePlayResult runs before SetupPageView, so a win is already saved and the page view
        /// may already be disabled when the view is placed. The exit dialog is allowed again here
        /// after ShowLevelScene turned it off.
        /// </summary>
        public override void OnFinishPreSetupScene(SceneSettings settings)
        {
            _curSceneSetting = settings;
            StatusBarManager.IsGameInterface = false;

            facebookManager = FacebookManager.Instance;
            gameResourceManager = ResourceManager.Instance;
            localPushManager = LocalPushManager.Instance;
            levelManager = LevelManagerService.Instance;
            playerProfile = SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer();
            AdvertisementManager.Instance.AllowShowExitDialog(true);
            StartCoroutine(startLoadFacebookLevel());
            handlePlayResult();
            SetupPageView();

            base.OnFinishPreSetupScene(settings);
        }

        /// <summary>
        /// Chooses the opening page. Example: after a win on a level whose next level's stage index
        /// is 3 and that stage is locked, nextLevelMainIndex is 3 and Init(3) opens that main stage
        /// page. Otherwise the sub-level page of the played level's stage opens at that level's
        /// sub-page index.
        /// </summary>
        private void SetupPageView()
        {
            if (_PageView != null)
            {
                if (_curSceneSetting != null)
                {
                    LevelSceneSettings playSetting = _curSceneSetting as LevelSceneSettings;
                    bool isWin = playSetting.gamePlayResult.isWin();
                    int playLevelName = playSetting.gamePlayResult.levelName;

                    int mainStageLevelIndex = levelManager.getMapIndexByLevelName(playLevelName);//上个关卡是的mainstage index 如第一关,则为1
                    int subStageLevelIndex = levelManager.getSubPageIndexByLevelName(playLevelName);//上一关是sub level, 计算的是当前mainstage max level offset subindex.

                    int nextLevelMainIndex = levelManager.getMapIndexByLevelName(playLevelName + 1);

                    // A zero next-stage index, a loss or an unlocked next stage all fall through
                    // to the sub-level page.
                    if (nextLevelMainIndex != 0 && isWin && levelManager.isLockedMap(nextLevelMainIndex))
                    {
                        Debug.Log("setup pageView init next locked stage index =" + nextLevelMainIndex);
                        _PageView.Init(nextLevelMainIndex);
                        levelGame.showDefaultSceneSystemBar();
                    }
                    else
                    {

                        // Points the page view's SubLevelDataSource at the played level's stage,
                        // resets the view to the sub-page, and publishes an Up status bar event in
                        // place of the default system bar.
                        SubLevelDataSource subLevelDataSource = _PageView.GetComponent<SubLevelDataSource>();
                        subLevelDataSource.MainLevelName = mainStageLevelIndex;
                        subLevelDataSource.EntrySubLevelSceneCallback();
                        _PageView.DataSource = subLevelDataSource;
                        _PageView.reset(subStageLevelIndex, true);
                        Instance.Publish<OnStatusBarVisibleEvent>(new OnStatusBarVisibleEvent() { featureFlag = (int)StatusBarAnimEvent.Direction.Up }, false);
                        Debug.Log("setup pageView init sub stage index=" + subStageLevelIndex);
                    }

                }
                else
                {
                    // With no play result, the view opens on the stage of the level that
                    // ShowLevelScene last recorded in m_RecordLastPlayLevel.
                    int indexMain = levelManager.getMapIndexByLevelName(levelManager.m_RecordLastPlayLevel);
                    _PageView.Init(indexMain);
                    levelGame.showDefaultSceneSystemBar();
                    Debug.Log("setup pageView init normal main stage index=" + indexMain);
                }
            }

            // OnFinishUnLoadScene removes this handler, and each call here adds one.
            levelManager.OnStageLockStatusChange += OnStageChange;
        }
        //called by levelManager when unlock level
        private void OnStageChange()
        {
            if (_PageView != null)
            {
                if (!_PageView.IsSubPageMap())
                {
                    PageViewCell curPageView = _PageView.getCurPageView();
                    curPageView.updatePageUI(_PageView, curPageView.getIdx());
                }
            }
        }
        public override void OnFinishUnLoadScene()
        {
            DestroyImmediate(this.EventSystem);
            levelGame.closeDefaultSceneSystemBar();
            // Pairs with the subscription added in SetupPageView.
            levelManager.OnStageLockStatusChange -= OnStageChange;
            
            base.OnFinishUnLoadScene();
        }

        /// <summary>
        /// The coroutines run on separate delays: showPushDialog at 0.1 s, prepGamePlayerMove at
        /// 0.3 s, and the ready event at 1 s.
        /// </summary>
        public override void OnFinishSetupScene()
        {
            transform.localPosition = Vector3.zero;
            StartCoroutine(DestroyLoadingUIWhenReady());
            StartCoroutine(showPushDialog());
            StartCoroutine(prepGamePlayerMove());
            SingletonMonoBehavior<AudioManager>.Instance.PlayMusic(MusicType.Level);
            base.OnFinishSetupScene();
        }

        void OnApplicationFocus(bool focusStatus)
        {
            // The push-launch flag stored in PlayerPrefs: 1 opens the lucky roll dialog, starting
            // its countdown first if it is not already running. Any value other than -1 is then
            // reset to -1 so that it is handled only once.
            int fromLauncherFlag = PlayerPrefs.GetInt(PlayerPropertyKey.FROM_PUSH_LANCHER_KEY, -1);

            if (fromLauncherFlag == 2)
            {
                Debug.LogError("Bug!");
            }
            else if (fromLauncherFlag == 1)
            {
                if (!localPushManager.isLuckyRollCountDownning)
                    AN_GamePushProxy.StartCountdown(fromLauncherFlag);
                //after startCountDown,and dialog
                levelGame.showDialog(new LuckyRollDialogInfor(levelGame.luckyRollManager, true,
                       playerProfile.m_LuckyRollCoinStart));
            }
            if (fromLauncherFlag != -1)
            {
                PlayerPrefs.SetInt(PlayerPropertyKey.FROM_PUSH_LANCHER_KEY, -1);
            }
        }

        /// <summary>
        /// Scales the sprite to cover the whole orthographic view while keeping its aspect ratio.
        /// Example: orthographicSize 5 and aspect 0.5 give a view of 5 by 10 units; a 10 by 10
        /// sprite gives xscale 0.5 and yscale 1. The scale is 1, so the height fits exactly and the
        /// width overflows.
        /// </summary>
        internal void SetupBackground(Sprite sprite)
        {
            if (backgroundSprite == null)
            {
                return;
            }

            backgroundSprite.sprite = sprite;

            var bounds = sprite.bounds;

            var z = backgroundSprite.gameObject.transform.localPosition.z;
            Vector3 newPosition = new Vector3(0.0f, 0.0f, z);

            Camera camera = mainCamera;
            float screenWidth = camera.orthographicSize * camera.aspect * 2f;
            float screenHeight = camera.orthographicSize * 2f;
            float xscale = screenWidth / bounds.size.x;
            float yscale = screenHeight / bounds.size.y;

            // Max rather than Min, so neither axis leaves an uncovered gap; the longer axis is
            // cropped.
            float scale = Mathf.Max(xscale, yscale);
            backgroundSprite.gameObject.transform.localPosition = newPosition;
            backgroundSprite.gameObject.transform.localScale = new Vector3(scale, scale, 1);
        }

        /// <summary>
        /// Also started again by OnFinishStoryLineIntroduce. The default status bar appears only
        /// for entry without a play result and when no push dialog was shown.
        /// </summary>
        IEnumerator showPushDialog()
        {
            yield return new WaitForSeconds(0.1f);

            bool haveDialog = handlePushType();
            if (_curSceneSetting == null && !haveDialog)
            {
                showDefaultStatusBar();
            }
        }
        /*
         * 1:luckyroll
         * 2:diamon campain
         */
        public bool handlePushType()
        {
            int fromLauncherFlag = PlayerPrefs.GetInt(PlayerPropertyKey.FROM_PUSH_LANCHER_KEY, -1);
            bool isFromInterface = (_curSceneSetting == null);
            bool haveDiscountInfo = playerProfile.HaveDiscountInfo();
            bool isNewPlayerFirstGame = playerProfile.PlayerIsFirstGame();
            bool isConnectToNet = AN_GamePushProxy.IsConnectToNet();
            bool isMatchEarlyLevel = levelManager.getLastUnlockLevel() <= playerProfile.EARLY_LEVELS;

            bool isHaveDialog = false;
            if (!isFromInterface)
            {
                // With a play result the method returns before the flag reset below, so the stored
                // flag stays until a later call from the interface or OnApplicationFocus.
                return isHaveDialog;
            }

            if (fromLauncherFlag == 2)
            {
                Debug.LogError("handlePushType have Bug!");
            }
            else if (fromLauncherFlag == 1 && !isMatchEarlyLevel)
            {
                if (!localPushManager.isLuckyRollCountDownning)
                    AN_GamePushProxy.StartCountdown(fromLauncherFlag);
                //after startCountDown,and dialog
                levelGame.showDialog(new LuckyRollDialogInfor(levelGame.luckyRollManager, true,
                    playerProfile.m_LuckyRollCoinStart));
                isHaveDialog = true;

            }
            else if (isConnectToNet && !facebookManager.IsLoggedIn)
            {
                levelGame.showDialog(new LoginFacebookDialogInfo(1000));
                isHaveDialog = true;
            }
            // Clears the launch flag so the same push is not handled twice.
            if (fromLauncherFlag != -1)
            {
                PlayerPrefs.SetInt(PlayerPropertyKey.FROM_PUSH_LANCHER_KEY, -1);
            }
            return isHaveDialog;
        }

        public void OnFinishStoryLineIntroduce()
        {
            StartCoroutine(showPushDialog());
        }

        private IEnumerator DestroyLoadingUIWhenReady()
        {
            yield return new WaitForSeconds(1f);
            // Published one second after setup so the loading UI stays up over the scene's first
            // moments.
            Publish<OnSceneReadyEvent>(new OnSceneReadyEvent(), false);
        }

        internal override void OnSceneReady(OnSceneReadyEvent e)
        {
            // Removes the loading UI, turns on the main camera, which starts inactive here, and
            // shows the banner ad.
            SingletonMonoBehavior<LoadingSceneService>.Instance.DestroyLoadingUI(0);
            mainCamera.gameObject.SetActive(true);
            AdvertisementManager.Instance.ShowBanner();
        }

        private void showDefaultStatusBar()
        {
            // Keeps the system bar hidden while any dialog is visible or while a sub-page map is
            // showing.
            int visibleCount = _dialogMsg.getVisibledDialogCount();
            if (visibleCount == 0 && !_PageView.IsSubPageMap())
            {
                Debug.Log("showDefaultStatusBar count= " + visibleCount);
                levelGame.showDefaultSceneSystemBar();
            }
        }

        /// <summary>
        /// The body runs up to its yield break during StartCoroutine itself, so LoadAppScores is
        /// called synchronously from OnFinishPreSetupScene.
        /// </summary>
        IEnumerator startLoadFacebookLevel()
        {
            facebookManager.LoadAppScores();
            yield break;
        }

        /// <summary>
        /// Saves score and stars for a winning level. If the next level exists and is still locked,
        /// the page view is disabled until prepGamePlayerMove finishes the unlock sequence.
        /// Example: winning level 12 with level 13 locked sets Enable false; in every other case
        /// Enable is made true.
        /// </summary>
        void handlePlayResult()
        {

            if (_curSceneSetting == null)
            {
                return;
            }

            bool shouldShowUnLockStageDialog = false;
            LevelSceneSettings playSetting = _curSceneSetting as LevelSceneSettings;
            if (playSetting != null)
            {
                GamePlayResult playResult = playSetting.gamePlayResult;
                bool isWin = playResult.isWin();
                int passLevelId = playResult.levelName;

                if (isWin)
                {
                    levelManager.updateScore(passLevelId, playResult.score);
                    levelManager.updateStars(passLevelId, playResult.stars);
                    levelManager.saveLevelData(passLevelId);

                    int nextShouldUnlockLevel = passLevelId + 1;

                    if (levelManager.isAvailableLevel(nextShouldUnlockLevel))
                    {
                        bool isLocked = levelManager.getLevelStatus(nextShouldUnlockLevel).isLocked;
                        if (isLocked) //unlock next ,anim action
                        {
                            _PageView.Enable = false;
                            shouldShowUnLockStageDialog = true;
                        }
                    }
                }
            }

            if (!shouldShowUnLockStageDialog)
            {
                if (!_PageView.Enable) _PageView.Enable = true;
            }
        }
        /// <summary>
        /// Without a play result this ends at once and touches nothing. After 0.3 s a win goes one
        /// of three ways. If no next level exists, the view is re-enabled. If the next stage is
        /// locked, the stage countdown starts and the unlock-stage dialog opens. Otherwise the
        /// dialogs follow in turn, then the next level is unlocked and animated.
        /// </summary>
        IEnumerator prepGamePlayerMove()
        {
            if (_curSceneSetting == null)
            {
                yield break;
            }
            yield return new WaitForSeconds(0.3f);
            LevelSceneSettings playSettings = _curSceneSetting as LevelSceneSettings;
            if (playSettings != null)
            {
                GamePlayResult playResult = playSettings.gamePlayResult;

                bool isWin = playResult.isWin();
                int nextLevel = playResult.levelName + 1;

                LevelManagerService levelMg = levelGame.levelManager;

                if (isWin)
                {
                    if (!levelMg.isAvailableLevel(nextLevel))
                    {
                        _PageView.Enable = true;
                        showDefaultStatusBar();
                        yield break;
                    }

                    int curStageIdx = levelManager.getMapIndexByLevelName(playResult.levelName);
                    int nextStageIdx = levelManager.getMapIndexByLevelName(nextLevel);

                    // A locked next stage ends the sequence with the unlock-stage dialog; the next
                    // level itself is not unlocked here.
                    if (levelManager.isLockedMap(nextStageIdx))
                    {
                        if (curStageIdx == nextStageIdx)
                        {
                            Debug.LogError("Bug!");
                        }
                        levelManager.StartUnlockStageCountDown();
                        Instance.levelGame.showDialog(new UnlockStageDialogInfo(nextStageIdx));
                        _PageView.Enable = true;
                        showDefaultStatusBar();
                        yield break;
                    }
                    bool isLocked = levelMg.getLevelStatus(nextLevel).isLocked;
                    bool isRated = playerProfile.IsPlayerRated();

                    if (!isRated)
                    {
                        // The rating dialog is only offered when the player has not rated, the
                        // next level is still locked, and the profile asks for it at this level.
                        if (isLocked && playerProfile.IsNeedShowEvaluateDialog(playResult.levelName))
                        {
                            // Cleared just before the dialog so the loop waits for this dialog's
                            // EvaluateRate result. Until that result arrives, the unlock below
                            // does not run.
                            _IsEvalateRate = false;
                            levelGame.showDialog(new EvaluateRateDialogInfo());
                            while (!_IsEvalateRate) yield return null;
                        }
                    }

                    if (isLocked)
                    {
                        // The unlock is saved before the analytics level, the Facebook score and
                        // any prop dialog, so it is not lost if the player leaves during those
                        // dialogs.
                        levelMg.unlockLevel(nextLevel);
                        levelMg.saveLevelData(nextLevel);
                    
                        GameAnalyticsManager.Instance.SetPlayerLevel(nextLevel);
                        facebookManager.SubmitScore(nextLevel);

                        UnlockPropInfo info = gameResourceManager.getUnluckPropsInfo().existUnluckLevel(nextLevel);
                        if (info != null)
                        {
                            // Same wait pattern: released when an UnlockProp dialog result
                            // arrives.
                            _IsUnlockProp = false;
                            levelGame.showDialog(new UnluckPropDialogInfo(info));
                            while (!_IsUnlockProp) yield return null;
                        }
                        bool isFirstPassLuckyRoll = playerProfile.IsFirstPassLuckyRollLevel();
                        int startActiveLevel = playerProfile.m_LuckyRollStartLevel;

                        // Needs the profile's first-pass mark, a played level at or above
                        // m_LuckyRollStartLevel, and at least 3 stars. Example: with a start level
                        // of 20, finishing level 20 with 3 stars qualifies; 2 stars does not.
                        if (isFirstPassLuckyRoll && playResult.levelName >= startActiveLevel && playResult.stars >= 3)
                        {
                            if (!localPushManager.isLuckyRollCountDownning)
                                AN_GamePushProxy.StartCountdown(1);
                            //after startCountDown
                            _IsPassFirstLuckyRoll = false;
                            levelGame.showDialog(new LuckyRollDialogInfor(levelGame.luckyRollManager, true,
                                playerProfile.m_LuckyRollCoinStart));
                            playerProfile.MarkFirstPassLuckyRollLevel();
                            _isFirstPassLuckyRollLevel = true;
                            while (!_IsPassFirstLuckyRoll) yield return null;                          

                        }

                        // Plays the unlock animation; its callback opens the play dialog for the
                        // new level.
                        StartToUnlockLevel(nextLevel);
                    }
                }
            }
            // Reached after a loss, when the next level was already unlocked, or after the unlock
            // sequence.
            _PageView.Enable = true;
            showDefaultStatusBar();
            yield break;
        }

        /// <summary>
        /// The current page must be a SubLevelPageViewCell for the animation to run, with
        /// showPlayDialog passed as its completion callback.
        /// </summary>
        private void StartToUnlockLevel(int nextLevel)
        {
            PageViewCell curPageView = _PageView.getCurPageView();
            if (curPageView != null)
            {
                SubLevelPageViewCell subPageViewcell = curPageView as SubLevelPageViewCell;
                if (subPageViewcell != null)
                {
                    subPageViewcell.UnlockLevelUp(nextLevel, showPlayDialog);
                    return;
                }
            }
            Debug.LogError("Bug!");
        }

        private void showPlayDialog(int level)
        {
           
            // Re-enables paging in case handlePlayResult disabled it and the unlock sequence left
            // it off.
            if (!_PageView.Enable)
            {
                _PageView.Enable = true;
            }
            levelGame.showGamePlayDialog(level);
        }

        void OnGoBackEventHandle(OnGoBackEvent e)
        {
            SceneManagerService ssm = SceneManagerService.Instance;
            // Back presses during a scene transition are ignored, so a second load is not started.
            if (ssm.IsInSceneTransition) return;
            ssm.LoadScene(SceneInfo.Type.MainMenu, null, 0.25f);
        }

        void onDialogResultHandler(OnDialogResultEvent e)
        {
            if (e.type == SolneDex.Bubble.Dialog.DialogType.Type.StartGame)
            {
                GamePlayDialogInfo info = e.data as GamePlayDialogInfo;
                if (info == null) Debug.LogWarning("on game play button press ,but it unset dialog info!");

                int resultCode = e.resultCode;
                if (resultCode == DialogResult.Result.OK)
                {
                    SceneManagerService ssm = SceneManagerService.Instance;
                    if (ssm.IsInSceneTransition) return;
                    PlaySceneEntrySettings settings = info.settings as PlaySceneEntrySettings;

                    // Adds the boosters chosen in the dialog to the entry settings before the
                    // GamePlay scene is loaded.
                    settings.PreGameBooster.AddRange(info.getPreGameBooster());

                    StartCoroutine(ShowLevelScene(0.5f, settings));
                }
                else if (resultCode == DialogResult.Result.CANCEL)
                {
                    // Cancelling the start-game dialog sets the DoubleCoins inventory count to 0.
                    SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer().m_inventory.SetItem(InventoryItemType.Name.DoubleCoins, 0);//only one times
                }
            }
            else if (e.type == DialogType.Type.LuckyRollDialog)
            {

                int resultCode = e.resultCode;
                // Other lucky roll results, or lucky roll dialogs opened from a push, leave the
                // wait flag untouched.
                if (resultCode == DialogResult.Result.CANCEL && _isFirstPassLuckyRollLevel)
                {

                    _IsPassFirstLuckyRoll = true;
                    _isFirstPassLuckyRollLevel = false;
                }
            }
            else if (e.type == DialogType.Type.UnlockProp)
            {
                _IsUnlockProp = true;
            }
            else if (e.type == DialogType.Type.UnlockFriend)
            {
                _IsUnlockFriend = true;
            }
            else if (e.type == DialogType.Type.EvaluateRate)
            {
                _IsEvalateRate = true;
            }
        }

        /// <summary>
        /// Runs to completion during StartCoroutine. It zeroes the plot and tutorial dialog ids,
        /// requests the GamePlay load with the delay, and marks the first game when level 1 is
        /// started. It records the level that SetupPageView uses on return without settings, and
        /// turns off the exit dialog until OnFinishPreSetupScene allows it again.
        /// </summary>
        private IEnumerator ShowLevelScene(float delay, SceneSettings settings)
        {
            PlaySceneEntrySettings gamePlayerSettings = settings as PlaySceneEntrySettings;
            gamePlayerSettings.LevelDefinition.plotDialogId = 0;
            gamePlayerSettings.LevelDefinition.tutorialDialogId = 0;

            SceneManagerService.Instance.LoadScene(SceneInfo.Type.GamePlay, settings, delay);
            PlayerProfile playerProfile = SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer();
            if (playerProfile.PlayerIsFirstGame() && gamePlayerSettings.LevelIndex == 1)
            {
                playerProfile.markPlayerIsFirstGame();

            }
            levelManager.m_RecordLastPlayLevel = gamePlayerSettings.LevelIndex;
            StatusBarManager.IsGameInterface = true;

            AdvertisementManager.Instance.AllowShowExitDialog(false);
            yield break;
        }
    }
}//end namespace
