/*
 * Plays the sequence after the player loses a level. It waits for falling bubbles and particles to
 * clear, offers a rewarded video or a replenishment purchase, and either revives the game or shows
 * the lose dialog. Dialog answers arrive through OnDialogResult, which is subscribed only while
 * the scene runs and sets flags that the coroutines poll each frame. When no revive happens, it
 * records the loss and may show ads. It then either retries the level or unloads the bubbles and
 * returns to the level map with a lost result.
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
	public class GameLoseCutScene : BaseGamePlayCutScene
	{
		public override PlaySceneCutSceneManager.CutSceneType type { get {return PlaySceneCutSceneManager.CutSceneType.OnGameLose;} }

		GamePlayScene playScene = null;
		public override void OnFinishSetup ()
		{
			base.OnFinishSetup ();
			playScene = GamePlayScene.Instance;
		}
		
		/// <summary>
		/// These flags are set by OnDialogResult and polled by the coroutines; OnStart clears all
		/// of them before each run.
		/// </summary>
		bool _replenishmentDialogComplete = false;
		bool _retryLevel = false;
		bool _quitLevel = false;
		bool _freeVideoDialogOver = false;
		bool _freeVideoOk = false;
		bool _usedHasReplenishment = false;

		/// <summary>
		/// Maps each dialog result to a flag. Either replenishment dialog marks completion and, on
		/// OK, a revive. The lose dialogs mean retry on OK and quit otherwise. The free video
		/// dialog marks its end and, on OK, acceptance.
		/// </summary>
		private void OnDialogResult(OnDialogResultEvent e)
		{
			if(e.type == DialogType.Type.Replenishment || e.type == DialogType.Type.LoseReplenishment)
			{
				_replenishmentDialogComplete = true;
				if(e.resultCode == DialogResult.Result.OK)
				{
					_usedHasReplenishment = true;
				}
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
			else if(e.type == DialogType.Type.FreeVideoAds)
			{
				_freeVideoDialogOver = true;
				if(e.resultCode == DialogResult.Result.OK)
				{
					_freeVideoOk = true;
				}
			}
		}
		/// <summary>
		/// Offers the free video only when three conditions hold: at least three plays have passed
		/// since it was last shown, recent losses plus revives in this game reach two, and a video
		/// ad is ready. Otherwise it falls through to the replenishment dialog. Declining the
		/// offered video ends here without showing replenishment.
		/// </summary>
		private IEnumerator _showFreeVideoOrReplenishment()
		{
			_freeVideoDialogOver = false;
			_freeVideoOk = false;

			CombatHistory history = SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer().m_combatHistory;
			// Adds the history's count of continued losses to the revives already used in this
			// game; for example, one loss plus one revive gives 2, which is enough for the offer.
			int recentLostCount = history.GetContinueResult(CombatHistory.ResultType.Lose, 3, CombatHistory.ResultType.None) + playScene.gameMode.m_playerReviveCount;
			bool lostTwiceOrMore = recentLostCount>=2;

			AdvertisementManager advMsg = SingletonMonoBehavior<AdvertisementManager>.Instance;
			bool canPlayVideo = advMsg.IsVideoAdAvailable();
			Debug.Log("getVideoAdAvailable () = " + canPlayVideo);
			GameDataService gds = SingletonMonoBehavior<GameDataService>.Instance;
			PlayerProfile player = SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer();
			int lastShow = gds.GetInt(GameDataService.Keys.LastShowFreeVideoPlayCount, 0);
			int curCount = player.GetPlayCount();
			// Example: last shown at play count 5 and now at 8 gives 3, so the offer is allowed;
			// at 7 it is not.
			if(curCount - lastShow >= 3)
			{
				if(lostTwiceOrMore)
				{
					// Once a video is ready, the current play count is recorded before the dialog
					// appears, so the three-play gap restarts whether or not the player accepts.
					if(canPlayVideo)
					{
						//record it
						gds.SetInt(GameDataService.Keys.LastShowFreeVideoPlayCount, curCount);
						//play free video ads
						FreeVideoAdsDialogInfor dialogInfo = new FreeVideoAdsDialogInfor(15);
						Publish(new OnShowDialogUIEvent()
						{
							dialogInfo = dialogInfo
						});
						while(!_freeVideoDialogOver)
						{
							yield return null;
						}
						if(_freeVideoOk)
						{
							if(canPlayVideo)
							{
								bool playComplete = false;
								// The reward callback is the only thing that ends the wait below,
								// and reaching it counts as a revive.
								advMsg.SetRewardListener(delegate{
									playComplete = true;
								});
								advMsg.PlayVideo();
				
								while(!playComplete)
								{
									yield return null;
								}
				
								_usedHasReplenishment = true;
								yield break;
							}
						}
						else
						{
							//quit;
							yield break;
						}
					}
				}
			}
			// Reached when any condition for the video offer fails.
			yield return StartCoroutine(_showReplenishment());
		}
		
		/// <summary>
		/// Shows the lose-type replenishment dialog built from the sale props list and waits until
		/// OnDialogResult reports it closed; an OK there sets _usedHasReplenishment.
		/// </summary>
		private IEnumerator _showReplenishment()
		{
			_replenishmentDialogComplete = false;
			ReplenishmentPropsInfoList info =  SingletonMonoBehavior<ResourceManager>.Instance.getSalePropsInfo();
			ReplenishmentDialogInfo dialogInfo = new ReplenishmentDialogInfo(info.getFiledReplenishmentProps(), true, ReplenishmentType.Lose);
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
		
		/// <summary>
		/// Offers hearts alone through a normal replenishment dialog and waits for it to close; the
		/// caller checks the health count itself afterwards.
		/// </summary>
		private IEnumerator _showBuyHealthDlag()
		{
			_replenishmentDialogComplete = false;
			ReplenishmentPropsInfoList info =  SingletonMonoBehavior<ResourceManager>.Instance.getSalePropsInfo();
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
		/// <summary>
		/// Resets every flag left from a previous run and subscribes to dialog results only for the
		/// duration of the scene; OnFinish removes the subscription.
		/// </summary>
		protected override void OnStart()
		{
			_replenishmentDialogComplete = false;
			_retryLevel = false;
			_quitLevel = false;
			_freeVideoDialogOver = false;
			_freeVideoOk = false;
			_usedHasReplenishment = false;
			OnEvent<OnDialogResultEvent>().Subscribe(OnDialogResult);
			base.OnStart();
		}

		protected override void OnFinish(bool m)
		{
			OnEvent<OnDialogResultEvent>().Unsubscribe(OnDialogResult);
			base.OnFinish(m);
		}
		
		protected override IEnumerator _cutScene()
		{
			// Waits one frame, then waits until the hang and particle roots have no children, so
			// falling bubbles and effects finish before any dialog appears.
			yield return null;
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
			
			_usedHasReplenishment = false;
			
			yield return StartCoroutine(_showFreeVideoOrReplenishment());
			
			// On the revive path, play resumes, the shooter receives one lava bubble and four
			// regular bubbles, and the system bar menu button is unlocked.
			if(_usedHasReplenishment)
			{
				// do the revive 
				playScene.gameMode.OnRevive(ReviveReason.Replenishment);
				playScene.bubbleShooter.OnDropBubble(ReplenishmentReason.Replenishment, BubbleType.Type.LavaBubble, 1);
				playScene.bubbleShooter.OnDropBubble(ReplenishmentReason.Replenishment, BubbleType.Type.RegularBubble, 4);
				Publish(new SystemBarCmdCtrMenuBtn(false));
				Publish(new SystemBarCmdLockMenuBtn(false));
			}
			else
			{
				// stop game music
				AudioManager audioMgr = SingletonMonoBehavior<AudioManager>.Instance;
				audioMgr.StopMusic();
				
				// add combat history
				UserProfileManager profileManager = SingletonMonoBehavior<UserProfileManager>.Instance;
				PlayerProfile player = profileManager.GetPlayer();
				CombatHistory history = player.m_combatHistory;
				int curLevel;
				curLevel = SingletonMonoBehavior<LevelManagerService>.Instance.getLastUnlockLevel();
				// Records the loss with elapsed play time in milliseconds, so 12.5 seconds since
				// start becomes 12500, then saves the history.
				history.AddCombatInfo(PlaySceneSettings.Instance.levelIndex, CombatHistory.ResultType.Lose,(int)((Time.time - playScene.gameMode.m_startTime) * 1000));
				history.WriteToFile();
				
				bool noAd = false;
				// Players flagged ad-free, or whose last unlocked level is at or below
				// NONE_AD_LEVEL, see no ads here. forcedNoAd keeps that decision, while noAd may
				// also be set by the frequency check below.
				if(player.m_IsNoneAdsPlayer || curLevel <= player.NONE_AD_LEVEL)
					noAd = true;
				bool forcedNoAd = noAd;
				
				bool isOverTimes = false;
				bool isSimpleDialog = false;
				AdvertisementManager advMsg = SingletonMonoBehavior<AdvertisementManager>.Instance;
				if(!noAd)
				{
					bool has3Lose = player.m_combatHistory.HasContinueResult(CombatHistory.ResultType.Lose, 3,CombatHistory.ResultType.Surrent);
					Debug.Log("has3Lose = "+has3Lose);
					GameDataService gds = SingletonMonoBehavior<GameDataService>.Instance;
					int lastShow = gds.GetInt(GameDataService.Keys.LastShowAdPlayCount, 0);
					int curCount = player.GetPlayCount();
					Debug.LogFormat ("last count={0}, cur count={1}",lastShow, curCount);
					// An interstitial is shown only when the history reports the continued-loss
					// condition and at least three plays have passed since the last one; otherwise
					// this loss stays ad-free.
					if(has3Lose && curCount - lastShow >= 3)
					{
						Debug.Log("Show Ad");
						//play ads
						advMsg.ShowGameAd(AdvertisementManager.PlayType.IntForOverTimes);
						gds.SetInt(GameDataService.Keys.LastShowAdPlayCount, curCount);
						isOverTimes = true;
					}
					else
					{
						noAd =true;
					}
				}
				
				//show lose ui
				_quitLevel = false;
				_retryLevel = false;
				
				Camera camera = GamePlayScene.Instance.mainCamera;
				if(!forcedNoAd)
				{
					// The lose dialog uses its simple layout when a native ad is wanted; forced
					// ad-free players always get the full layout.
					isSimpleDialog = advMsg.NeedShowNativeAd(isOverTimes);
				}
				Publish(new OnShowDialogUIEvent()
				{
					dialogInfo = new LoseDialogInfo(PlaySceneSettings.Instance.levelIndex, isSimpleDialog, camera)
				});
		
				// Half a second after the dialog opens, another ad call is made, and a banner
				// appears unless the simple layout is in use.
				if(!noAd)
				{
					yield return new WaitForSeconds(0.5f);
					advMsg.ShowGameAd();
					if(!isSimpleDialog)
					{
						advMsg.ShowBanner();
					}
			
				}
				
				while(!_quitLevel && !_retryLevel)
				{
					yield return null;
				}
				
				if(_retryLevel)
				{
					// A retry with no hearts outside unlimited mode first offers hearts. If the
					// player still has none afterwards, execution falls through to leaving the
					// level.
					if(!player.m_playerUnlimitedLife.IsUnlimitedHealthMode && player.GetHealthCount() <= 0)
					{
						yield return StartCoroutine(_showBuyHealthDlag ());
					}
					if(player.m_playerUnlimitedLife.IsUnlimitedHealthMode || player.GetHealthCount() > 0)
					{
						advMsg.HideBanner();
						// Unlimited health mode retries without spending a heart.
						if(!player.m_playerUnlimitedLife.IsUnlimitedHealthMode)
							player.ConsumeHealth(1);
						playScene.gameLevel.ReloadLevel();
						playScene.gameMode.OnRevive(ReviveReason.Restart);
						SingletonMonoBehavior<AudioManager>.Instance.PlayMusic(MusicType.GamePlay);
						yield break;
					}
					
				}
				
				// fake loading to make the destroy of bubbles less noticeable
				LoadingSceneService loadService =  SingletonMonoBehavior<LoadingSceneService>.Instance;
				loadService.ShowLoading(0.25f);
				
				yield return new WaitForSeconds(0.2f);
				
				// Waits for effects to finish, then publishes the exit event, destroys the bubbles
				// and waits until the factory has no despawns pending before leaving the scene.
				Transform effectRootTr = playScene.levelTransform.effectRoot.transform;
				while(effectRootTr.childCount>0)
				{
					yield return null;
				}
				
				playScene.Publish(new OnGameExitEvent());
				
				playScene.gameLevel.DestroyAllBubbles();
				
				BubbleEntityFactory prefabFactory = SingletonMonoBehavior<BubbleEntityFactory>.Instance;
				while(prefabFactory.GetDespawnCount() > 0)
				{
					yield return null;
				}
				
				GameAnalyticsManager analMsg = SingletonMonoBehavior<GameAnalyticsManager>.Instance;
				// The failure is reported to analytics only on this leave path, not on a retry or
				// revive.
				analMsg.FailLevel(PlaySceneSettings.Instance.levelIndex);
				
				// go back to level map scene
				LevelSceneSettings settings = new LevelSceneSettings();
				// The level map receives a lost result naming this level.
				settings.gamePlayResult = new GamePlayResult();
				settings.gamePlayResult.playStatus = GamePlayResultType.Lost;
				settings.gamePlayResult.levelName = PlaySceneSettings.Instance.levelIndex;
				SingletonMonoBehavior<SceneManagerService>.Instance.LoadScene(SceneInfo.Type.Level,settings,0.0f);
			}
		}
	}
}
