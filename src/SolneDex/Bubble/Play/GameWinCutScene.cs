/*
 * Runs the win sequence as one coroutine. It waits until the board is down to one empty row, shows
 * the score indicator, lets effects finish, fires leftover shots through the bubble fountain, and
 * waits for hanging bubbles and particles to clear. It then records the victory, decides on ads,
 * grants coins and opens the win dialog. After a Win or SimpleWin result it tears the level down,
 * waits for the factory's despawns and loads the level scene with the result.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SolneDex.Advertisement;
using SolneDex.Analytics;

namespace SolneDex.Bubble.Play
{
	public class GameWinCutScene : BaseGamePlayCutScene {
	    private GamePlayScene playScene;
	    private bool _nextLevel;
	    public override PlaySceneCutSceneManager.CutSceneType type
	    {
	        get
	        {
	            return PlaySceneCutSceneManager.CutSceneType.OnGameWin;
	        }
	    }
	
	    public override void OnFinishSetup()
	    {
	        base.OnFinishSetup();
	        playScene = GamePlayScene.Instance;
	    }
	
	    /// <summary>
	    /// Only the two win dialog types release the wait at the end of the cut scene.
	    /// </summary>
	    private void OnDialogResult(OnDialogResultEvent e)
	    {
	        if (e.type == SolneDex.Bubble.Dialog.DialogType.Type.Win || e.type == SolneDex.Bubble.Dialog.DialogType.Type.SimpleWin)
	        {
	            _nextLevel = true;
	        }
	    }
	    protected override IEnumerator _cutScene()
	    {
	        GridList<BubbleItem> gridList = playScene.gameLevel.levelData.gridList;
	        // Waits while more than one row remains, then while the last row still holds items.
	        // Zero rows passes both loops.
	        while (gridList.RowCount > 1)
	        {
	            yield return null;
	        }
	        while (gridList.RowCount == 1)
	        {
	            if (gridList.FirstRow.Count != 0)
	                yield return null;
	            else
	                break;
	        }
	        playScene.bubbleCollector.ShowScoreIndicator(5f, true);
            
	        Transform hangRootTr = playScene.levelTransform.hangRoot.transform;
	        yield return new WaitForSeconds(0.5f);
	        Transform effectRootTr = playScene.levelTransform.effectRoot.transform;
	        while (effectRootTr.childCount > 0)
	        {
	            yield return null;
	        }
	        // Runs only when the shooter still has queued bubbles. One frame passes after
	        // StartFountain before IsRunning is polled.
	        if (playScene.bubbleShooter.GetBubbleQueueCount() > 0)
	        {
				yield return new WaitForSeconds(0.5f);
	            playScene.bubbleAmmoManager.ResetAmmoProbability();
	            BubbleFountain bubbleFountain = playScene.bubbleFountain;
	            bubbleFountain.StartFountain();
	            yield return null;
	            while (bubbleFountain.IsRunning)
	            {
	                yield return null;
	            }
	        }
	
	        while (hangRootTr.childCount > 0)
	        {
	            yield return null;
	        }
	        Transform particleRootTr = playScene.levelTransform.particleRoot.transform;
	        while (particleRootTr.childCount > 0)
	        {
	            yield return null;
	        }
	
	        var profileManager = UserProfileManager.Instance;
	        PlayerProfile player = profileManager.GetPlayer();
	        CombatHistory history = player.m_combatHistory;
	        var levelSrv = LevelManagerService.Instance;
	        int curLevel = levelSrv.getLastUnlockLevel();
	        // Elapsed time is stored as whole milliseconds, so 12.3456 s becomes 12345 because the
	        // cast drops the fraction.
	        history.AddCombatInfo(PlaySceneSettings.Instance.levelIndex
	            , CombatHistory.ResultType.Victory
	            , (int)((Time.time - playScene.gameMode.m_startTime) * 1000));
	        history.WriteToFile();
	        // forcedNoAd keeps this first decision. noAd can later become true when no full-screen
	        // ad is due, which skips the second ad and the banner but still lets the native-ad
	        // check run.
	        var noAd = player.m_IsNoneAdsPlayer || curLevel <= player.NONE_AD_LEVEL;
	        var forcedNoAd = noAd;
	        bool isOverTimes = false;
	        bool isSimpleDialog = false;
	        var advMsg = AdvertisementManager.Instance;
	
	        if (!noAd)
	        {
	            var has3Win = player.m_combatHistory.HasContinueResult(CombatHistory.ResultType.Victory, 3,
	                CombatHistory.ResultType.Surrent);
	            Debug.Log("has3Win = " + has3Win);
	
	            int lastShow = GameDataService.Instance.GetInt(GameDataService.Keys.LastShowAdPlayCount, 0);
	            int curCount = player.GetPlayCount();
	            Debug.LogFormat("last count={0}, cur count={1}", lastShow, curCount);
	            // A full-screen ad needs the streak check and at least three plays since the last
	            // one. Last shown at 10 and now at 13 gives 3, so it shows and 13 is stored.
	            if (has3Win && curCount - lastShow >= 3)
	            {
	                Debug.Log("Show Ad");
	                advMsg.ShowGameAd(0);
	                GameDataService.Instance.SetInt(GameDataService.Keys.LastShowAdPlayCount, curCount);
	                isOverTimes = true;
	            }
	            else
	            {
	                noAd = true;
	            }
	        }
	        var camera = GamePlayScene.Instance.mainCamera;
	        if (!forcedNoAd)
	        {
	            // isOverTimes is true only when the full-screen ad above was just shown.
	            isSimpleDialog = advMsg.NeedShowNativeAd(isOverTimes);
	        }
	        var isDoubleReward = PlaySceneSettings.Instance.HasBooster(PreGameBoosterType.DoubleCoins);
	        var stars = playScene.playSceneUI.uiProgressBar.GetNumStarReached();
	        int rewardCoins = player.GetWinRewardCoins(stars, isDoubleReward);
	        PlayerInventory inventory = player.m_inventory;
	        if (rewardCoins > 0)
	        {
	            inventory.AddItem(InventoryItemType.Name.Coin, rewardCoins);
	            var analyticsMsg = GameAnalyticsManager.Instance;
	            analyticsMsg.ExtraBonus(InventoryItemType.TypeToName(InventoryItemType.Name.Coin), rewardCoins, 1, 5);
	        }
	        
	        // The flag is cleared and the handler added before the dialog is published, so a
	        // result sent in response is caught.
	        _nextLevel = false;
	        OnEvent<OnDialogResultEvent>().Subscribe(OnDialogResult);
	        Publish(new OnShowDialogUIEvent() 
	        {
	            dialogInfo = new Dialog.WinDialogInfo(PlaySceneSettings.Instance.levelIndex, stars, playScene.scoreManager.Score, rewardCoins, camera, isSimpleDialog),
	        });
	        if (!noAd)
	        {
	            yield return new WaitForSeconds(.5f);
	            advMsg.ShowGameAd(1);
	            if (!isSimpleDialog)
	            {
	                advMsg.ShowBanner();    
	            }
	        }
	        
	        
	        var audioMgr = Audio.AudioManager.Instance;
	        audioMgr.StopMusic();
	        player.RestoreHealth(1);
	        // Other dialog result types leave this loop waiting.
	        while (!_nextLevel)
	        {
	            yield return null;
	        }
	        OnEvent<OnDialogResultEvent>().Unsubscribe(OnDialogResult);
	        var loadingSceneSrv = LoadingSceneService.Instance;
	        loadingSceneSrv.ShowLoading(.25f);
	        
	        yield return new WaitForSeconds(0.5f);
	        // The exit event lets listeners such as DragonLogic recycle their entities. Then every
	        // bubble is destroyed, and the loop waits until the factory reports no despawns left.
	        playScene.Publish(new OnGameExitEvent());
	        playScene.gameLevel.DestroyAllBubbles();
	        var prefabFactory = BubbleEntityFactory.Instance;
	        while (prefabFactory.GetDespawnCount() > 0)
	        {
	            yield return null;
	        }
	        
	        var analMsg = GameAnalyticsManager.Instance;
	        analMsg.PassLevel(PlaySceneSettings.Instance.levelIndex);
            
	        LevelSceneSettings settings = new LevelSceneSettings();
	        settings.gamePlayResult = new GamePlayResult();
	        settings.gamePlayResult.playStatus = GamePlayResultType.Win;
	        settings.gamePlayResult.score = playScene.scoreManager.Score;
	        settings.gamePlayResult.levelName = PlaySceneSettings.Instance.levelIndex;
	        settings.gamePlayResult.stars = playScene.playSceneUI.uiProgressBar.GetNumStarReached();
	        var sceneSrv = SceneManagerService.Instance;
	        sceneSrv.LoadScene(SceneInfo.Type.Level, settings, 0f);
	        
	    }
	
	}
}
