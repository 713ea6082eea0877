/*
 * Handles a player giving up mid-level. It asks for confirmation; on OK it ends the game, may show
 * an ad, and shows the lose dialog offering a retry. A retry spends a heart, buying one first if
 * needed, and reloads the level. Otherwise it waits for effects, hanging bubbles and particles to
 * clear, destroys the bubbles, records a surrender and returns to the level map. Dialog results
 * are received only between OnStart and OnFinish, and they set flags that the coroutine polls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SolneDex.Bubble.Dialog;
using SolneDex.Bubble.Audio;
using SolneDex.Analytics;
using SolneDex.Communication;
using SolneDex.Advertisement;

namespace SolneDex.Bubble.Play
{
	public class GameSurrenderCutScene : BaseGamePlayCutScene
	{
		public override PlaySceneCutSceneManager.CutSceneType type { get {return PlaySceneCutSceneManager.CutSceneType.OnGameSurrender;} }

		GamePlayScene playScene = null;
		public override void OnFinishSetup ()
		{
			base.OnFinishSetup ();
			playScene = GamePlayScene.Instance;
		}

		
		bool _confirmQuit = false;
		bool _quitLevel = false;
		bool _retryLevel = false;
		bool _replenishmentDialogComplete = false;
		private void OnDialogResult(OnDialogResultEvent e)
		{
			// In the quit dialog OK means leave the level (it sets _confirmQuit), and any other
			// result stays in the game (it sets _quitLevel).
			if(e.type == DialogType.Type.QuitLevel)
			{
				if(e.resultCode == DialogResult.Result.OK)
				{
					_confirmQuit = true;
				}
				else
				{
					_quitLevel = true;
				}
			}
			else if(e.type == DialogType.Type.Replenishment || e.type == DialogType.Type.LoseReplenishment)
			{
				_replenishmentDialogComplete = true;
			}
			else if(e.type == DialogType.Type.Lose || e.type == DialogType.Type.SimpleLose)
			{
				if(e.resultCode == DialogResult.Result.OK)
				{
					_retryLevel = true;
				}
				else
				{
					_quitLevel = true;
				}
			}
		}
		
		private IEnumerator _showBuyHealthDlag()
		{
			_replenishmentDialogComplete = false;
			ReplenishmentPropsInfoList info = SingletonMonoBehavior<ResourceManager>.Instance.getSalePropsInfo();
			ReplenishmentPropsInfo infoHeart = info.getInfoByName(InventoryItemType.Name.Heart);
			ReplenishmentDialogInfo dialogInfo = new ReplenishmentDialogInfo(infoHeart, true, ReplenishmentType.Normal);
			Publish(new OnShowDialogUIEvent()
			{
				dialogInfo = dialogInfo
			});
			while(!_replenishmentDialogComplete)
			{
				yield return null;
			}
			
			yield break;
		}
		protected override void OnStart()
		{
			// The base start handler runs before the flags are cleared;
			// _replenishmentDialogComplete is reset by _showBuyHealthDlag instead.
			base.OnStart();
			_confirmQuit = false;
			_quitLevel = false;
			_retryLevel = false;
			
			OnEvent<OnDialogResultEvent>().Subscribe(OnDialogResult);
		}
		protected override void OnFinish(bool m)
		{
			OnEvent<OnDialogResultEvent>().Unsubscribe(OnDialogResult);
			base.OnFinish(m);
		}

		/// <summary>
		/// Keeps a running count of surrenders in PlayerPrefs, so it persists across sessions; for
		/// example, a stored 2 becomes 3 and is returned.
		/// </summary>
		private int IncreaseQuitCount()
		{
			int curCount = PlayerPrefs.GetInt("QuitCount", 0);
			int quitCount = ++curCount;
			PlayerPrefs.SetInt("QuitCount", quitCount);
			return quitCount;
		}

		private void ResetQuitCount()
		{
			PlayerPrefs.DeleteKey("QuitCount");
		}
		protected override IEnumerator _cutScene()
		{
			yield return new WaitForSeconds(0.1f);
			_quitLevel = false;
			Publish(new OnShowDialogUIEvent() {dialogInfo = new QuitLevelDialogInfo()});
			while(!_quitLevel && !_confirmQuit)
			{
				yield return null;
			}
			// Any answer other than OK ends the cut scene here without surrendering.
			if(!_confirmQuit)
			{
				yield break;
			}
			// surrender
			playScene.gameMode.OnGameSurrender();
			
			// stop game music
			AudioManager audioMgr = SingletonMonoBehavior<AudioManager>.Instance;
			audioMgr.StopMusic();
			
			UserProfileManager profileManager = SingletonMonoBehavior<UserProfileManager>.Instance;
			PlayerProfile player = profileManager.GetPlayer();
			
			_quitLevel = false;
			_retryLevel = false;

			AdvertisementManager advMsg = SingletonMonoBehavior<AdvertisementManager>.Instance;
			bool noAd = false;
			// Ad-free players, and those whose last unlocked level is at or below NONE_AD_LEVEL,
			// skip both the quit counting and the ads.
			if(player.m_IsNoneAdsPlayer || SingletonMonoBehavior<LevelManagerService>.Instance.getLastUnlockLevel() <= player.NONE_AD_LEVEL)
				noAd = true;

			if(!noAd)
			{
				int quitCount = IncreaseQuitCount();
				bool has3Quit = quitCount >= 3;
				Debug.Log("has3Quit = "+has3Quit);
				// An interstitial follows every third counted surrender, after which the count is
				// cleared; counts 1 and 2 stay ad-free, and 3 shows the ad.
				if(has3Quit)
				{
					Debug.Log("Show Ad");
					//play ads
					advMsg.ShowGameAd(AdvertisementManager.PlayType.IntForOverTimes);
					ResetQuitCount();
				}
				else
				{
					noAd = true;
				}
			}
			Publish(new OnShowDialogUIEvent()
			{
				dialogInfo = new LoseDialogInfo(PlaySceneSettings.Instance.levelIndex, false, null)
			});

			if(!noAd)
			{
				yield return new WaitForSeconds(0.5f);
				advMsg.ShowGameAd();
				advMsg.ShowBanner();
			}
			
			while(!_quitLevel && !_retryLevel)
			{
				yield return null;
			}
			// Tutorials are stopped whichever way the player chose.
			TutorialManager.Instance.StopAllTutorials();
			
			if(_retryLevel)
			{	
				// With no hearts outside unlimited mode, the heart offer is shown first. If the
				// player still has none, the code falls through to leaving the level.
				if(!player.m_playerUnlimitedLife.IsUnlimitedHealthMode && player.GetHealthCount() <= 0)
				{
					yield return StartCoroutine(_showBuyHealthDlag ());
				}
				if(player.m_playerUnlimitedLife.IsUnlimitedHealthMode || player.GetHealthCount() > 0)
				{
					advMsg.HideBanner();
					if(!player.m_playerUnlimitedLife.IsUnlimitedHealthMode)
						player.ConsumeHealth(1);
					playScene.gameLevel.ReloadLevel();
					playScene.gameMode.OnRevive(ReviveReason.Restart);
					SingletonMonoBehavior<AudioManager>.Instance.PlayMusic(MusicType.GamePlay);
					yield break;
				}
			}

			// fake loading to make the destroy of bubbles less noticeable
			LoadingSceneService loadService = SingletonMonoBehavior<LoadingSceneService>.Instance;
			loadService.ShowLoading(0.25f);
			
			yield return new WaitForSeconds(0.2f);
			
			// go back to level map scene
			playScene.Publish(new OnGameExitEvent());
			
			// After the exit event, a one-second wait comes before the effect, hang and particle
			// roots are polled until they are empty.
			yield return new WaitForSeconds(1.0f);
		
			Transform effectRootTr = playScene.levelTransform.effectRoot.transform;
			while(effectRootTr.childCount>0)
			{
				yield return null;
			}
			
			Transform hangRootTr = playScene.levelTransform.hangRoot.transform;
			while(hangRootTr.childCount>0)
			{
				yield return null;
			}
			
			Transform particleRootTr = playScene.levelTransform.particleRoot.transform;
			while(particleRootTr.childCount>0)
			{
				yield return null;
			}
			
			// Bubbles are destroyed only after those roots are empty, and the scene change waits
			// until the factory has no despawns pending.
			playScene.gameLevel.DestroyAllBubbles();

			BubbleEntityFactory prefabFactory = SingletonMonoBehavior<BubbleEntityFactory>.Instance;
			while(prefabFactory.GetDespawnCount() > 0)
			{
				yield return null;
			}
			
			CombatHistory history = SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer().m_combatHistory;
			// The surrender is recorded, with elapsed time in milliseconds, only on this leave
			// path; a retry records nothing.
			history.AddCombatInfo(PlaySceneSettings.Instance.levelIndex, CombatHistory.ResultType.Surrent,(int)((Time.time - playScene.gameMode.m_startTime) * 1000));
			history.WriteToFile();
			
			LevelSceneSettings settings = new LevelSceneSettings();
			settings.gamePlayResult = new GamePlayResult();
			// The level map receives a surrender result for this level.
			settings.gamePlayResult.playStatus = GamePlayResultType.Surrender;
			settings.gamePlayResult.levelName = PlaySceneSettings.Instance.levelIndex;
			SingletonMonoBehavior<SceneManagerService>.Instance.LoadScene(SceneInfo.Type.Level,settings,0.0f);
		}
	}
}
