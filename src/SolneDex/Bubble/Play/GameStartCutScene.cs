/*
 * Runs the opening of a level. It locks the menu, disables collisions and the inventory, scrolls
 * the level into view and shows the shooter. It grants ten bubbles when the matching pre-game
 * booster is present, then restores collisions, the inventory and the menu before spawning
 * gadgets. A tutorial for the level, if one exists, appears half a second later. The intro and
 * tutorial dialog helpers subscribe to dialog results only while waiting for their own dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SolneDex.Bubble.Dialog;

namespace SolneDex.Bubble.Play
{
	public class GameStartCutScene : BaseGamePlayCutScene
	{
		public override PlaySceneCutSceneManager.CutSceneType type { get {return PlaySceneCutSceneManager.CutSceneType.OnGameStart;} }

		GamePlayScene playScene = null;
		public override void OnFinishSetup ()
		{
			base.OnFinishSetup ();
			playScene = GamePlayScene.Instance;
		}

		/// <summary>
		/// Flies a ten-bubble award effect from a point four units up to the shooter's first slot
		/// and yields until the effect signals completion.
		/// </summary>
		IEnumerator DoAward10()
		{
			Award10BubbleVisualEffect effect = SingletonMonoBehavior<BubbleEntityFactory>.Instance.SpawnEntity<Award10BubbleVisualEffect>(EntityType.Type.VisualEffect_Award10);
			effect.transform.SetParent(playScene.levelTransform.effectRoot.transform, false);
			effect.transform.localPosition = Vector3.zero;
			effect.m_spawnPosition = new Vector3(0, 4, 0);
			effect.m_destinationPosition = playScene.bubbleShooter.GetFirstSlotPosition();
			effect.m_awardCount = 10;
			bool isFinished = false;
			effect.OnCompleteEvent += 
				delegate () {
					isFinished = true;
				};
			effect.TriggerEffect();
			while(!isFinished)
			{
				yield return null;
			}

			yield break;
		}

		bool _introOver = false;
		bool _isTutorialOver = false;
		private void OnDialogResult(OnDialogResultEvent e)
		{
			if(e.type == DialogType.Type.PlotDialog)
			{
				_introOver = true;
			}
			else if(e.type == DialogType.Type.Tutorials)
			{
				_isTutorialOver = true;
			}
		}
		
		private IEnumerator _showIntro()
		{
			_introOver = false;
			OnEvent<OnDialogResultEvent>().Subscribe(OnDialogResult);
			// The intro dialog is told whether a tutorial follows, based on the tutorial dialog id
			// being non-zero.
			PlotDialogInfo dialogInfo = new PlotDialogInfo(PlaySceneSettings.Instance.levelDefinition.plotDialogId, PlaySceneSettings.Instance.levelDefinition.tutorialDialogId != 0);
			Publish(new OnShowDialogUIEvent()
			{
				dialogInfo = dialogInfo
			});
			while(!_introOver)
			{
				yield return null;
			}
			OnEvent<OnDialogResultEvent>().Unsubscribe(OnDialogResult);
			yield break;
		}

		private IEnumerator _showTutorial()
		{
			_isTutorialOver = false;
			OnEvent<OnDialogResultEvent>().Subscribe(OnDialogResult);
			TutorialsDialogInfor dialogInfo = new TutorialsDialogInfor(PlaySceneSettings.Instance.levelDefinition.tutorialDialogId);
			Publish(new OnShowDialogUIEvent()
			{
				dialogInfo = dialogInfo
			});
			while(!_isTutorialOver)
			{
				yield return null;
			}
			OnEvent<OnDialogResultEvent>().Unsubscribe(OnDialogResult);
			yield break;
		}

		protected override IEnumerator _cutScene()
		{
			Publish(new SystemBarCmdLockMenuBtn(true));

			CacheList();
			yield return null;
			playScene.levelTransform.EnableCollision = false;
			playScene.envCollider.enableCollision = false;
			playScene.inventoryBar.lockInventory = true;
			playScene.levelScroll.ScrollLevelOnGameStart();
			// The bubble collector is pushed one unit further along z while the level scrolls, and
			// it is put back at the saved position once the shooter is ready.
			Vector3 bubbleCollectorPosition = playScene.bubbleCollector.transform.localPosition;
			playScene.bubbleCollector.transform.localPosition = new Vector3(bubbleCollectorPosition.x, bubbleCollectorPosition.y, bubbleCollectorPosition.z+1.0f);
			while (playScene.levelScroll.isScrolling)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.5f);
	
			playScene.bubbleShooter.ShowShooter();

			// The boosters are cleaned before the award runs, so a later game start does not grant
			// the ten bubbles again.
			if(PlaySceneSettings.Instance.HasBooster(PreGameBoosterType.Add_10_Bubble))
			{
                PlaySceneSettings.Instance.CleanBoosters();
				yield return StartCoroutine(DoAward10());
			}
			playScene.levelTransform.EnableCollision = true;
			playScene.envCollider.enableCollision = true;
			playScene.inventoryBar.lockInventory = false;
			
			playScene.bubbleCollector.transform.localPosition = bubbleCollectorPosition;
			
			// Gadgets spawn only after collisions and the inventory are turned back on.
			Publish (new OnSpawnGadageEvent(){
				isGameStart = true
			});
			
			Publish(new SystemBarCmdLockMenuBtn(false));

            BaseTutorial tutorial = TutorialManager.Instance.GetTutorialByLevel(PlaySceneSettings.Instance.levelIndex);
            if (tutorial != null)
            {
                yield return new WaitForSeconds(0.5f);
                tutorial.ShowTutorial();
            }
			
		}

		/// <summary>
		/// Gets three lists of each of the first two element types and two lists of hit results,
		/// holding them all at once so the pools must create that many, then releases every one.
		/// </summary>
		private void CacheList()
		{
			var cacheList = new List<object>();
			for (int i = 0; i < 3; i++)
			{
				cacheList.Add(ListPool<BubbleLogicEntity>.Get());
			}
			for (int i = 0, count = cacheList.Count; i < count; i++)
			{
				var list = cacheList[i] as List<BubbleLogicEntity>;
				ListPool<BubbleLogicEntity>.Release(list);
			}
			cacheList.Clear();

			for (int i = 0; i < 3; i++)
			{
				cacheList.Add(ListPool<BubbleItem>.Get());
			}
			for (int i = 0, count = cacheList.Count; i < count; i++)
			{
				var list = cacheList[i] as List<BubbleItem>;
				ListPool<BubbleItem>.Release(list);
			}
			cacheList.Clear();

			for (int i = 0; i < 2; i++)
			{
				cacheList.Add(ListPool<BubbleHitResult>.Get());
			}
			for (int i = 0, count = cacheList.Count; i < count; i++)
			{
				var list = cacheList[i] as List<BubbleHitResult>;
				ListPool<BubbleHitResult>.Release(list);
			}
			cacheList.Clear();
		}
	}
}
