/*
 * These tests play whole levels through World helpers: StartLevel edits the level definition,
 * ShootAt fires toward a board point, and TopDialog returns the dialog on top. Each test follows
 * the game state, the shot queue, the inventory and profile counts, and the dialogs until a
 * restart or a return to the map, which shows as a set LevelScene.Instance. Touch and
 * LoseWithOneShot are the shared steps: a touch ends the start tutorial, and a single spent shot
 * loses level 1.
 */
using System.Linq;
using SolneDex.Bubble.Dialog;
using SolneDex.Bubble.Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class FlowTests : World
    {
        // A touch on the screen, held for half a second.
        static void Touch()
        {
            // One touch is held for half a second of game time, so per-frame touch checks see it;
            // the count then returns to zero.
            Input.SetTouchCount(1);
            Run(0.5f);
            Input.SetTouchCount(0);
        }

        // Level 1 with one shot: the screen touched, the shot fired up into the board, the level is lost.
        static GamePlayScene LoseWithOneShot()
        {
            // queue 1 leaves one shot. The touch clears the tutorial first, then the shot goes 4
            // units straight above the first slot. With the only shot spent, the level is lost.
            var scene = StartLevel(1, d => d.queue = 1);
            Touch();
            ShootAt(scene, FirstSlot(scene) + new Vector2(0f, 4f), 5f);
            return scene;
        }

        [Fact]
        public void TheStartScrollsInShowsTheShooterGivesTenShotsUnlocksAndShowsTheTutorial()
        {
            // Twelve more rows, so the level scrolls in.
            var scene = StartLevel(1, d => { for (int row = 4; row < 16; row++) d.cells.Add(new LevelDefinition.Cell { row = row,
                type = BubbleType.Type.RegularBubble, color = BubbleColor.Color.Red, attr = "" }); }, PreGameBoosterType.Add_10_Bubble);
            // Three seconds cover the scroll-in and the start of play.
            Run(3f);

            Assert.Equal(GameState.Playing, scene.gameMode.m_curGameState);
            Assert.True(scene.levelTransform.bubblesObjectTr.localPosition.y > 1f);
            Assert.NotNull(Object.FindObjectOfType<UIBubbleQueueCount>());
            // 35 is the level's queue plus the ten shots of Add_10_Bubble, which is then used up.
            Assert.Equal(35, scene.bubbleShooter.GetBubbleQueueCount());
            Assert.False(scene.sceneSettings.HasBooster(PreGameBoosterType.Add_10_Bubble));
            // Play begins with the level body simulated and the booster bar interactable.
            Assert.True(scene.levelTransform.bubblesObjectTr.GetComponent<Rigidbody2D>().simulated);
            Assert.True(scene.inventoryBar.GetComponent<CanvasGroup>().interactable);
            var tutorial = (FirstStartTutorial)TutorialManager.Instance.m_curTutorial;
            Assert.True(tutorial.m_running && tutorial.gameObject.activeSelf);

            // A touch stops the first-start tutorial and clears the current one.
            Touch();
            Assert.False(tutorial.m_running);
            Assert.Null(TutorialManager.Instance.m_curTutorial);
            NoErrors();
        }
    
        /// <summary>
        /// The filter keeps three cells: row 0 columns 2 and 3, and row 1 column 3, since column
        /// &lt; 2 + row drops the lower columns there.
        /// </summary>
        [Fact]
        public void AWinSpoutsTheShotsLeftRecordsPaysDoubleCoinsAndItsDialogTakesTheResultToTheMap()
        {
            // Two blues on the roof holding a yellow: a blue shot pops them and the yellow drops.
            var scene = StartLevel(1, d => d.cells.RemoveAll(c => c.row > 1 || c.col < 2 + c.row || c.col > 3), PreGameBoosterType.DoubleCoins);
            // The coin count is taken before the win, to check that the reward is paid once.
            int coins = Profile.m_inventory.GetItemCount(InventoryItemType.Name.Coin);
            Load(scene, BubbleColor.Color.Blue);
            ShootAt(scene, CellPosition(scene, 0, 1), 2f);
            Assert.Equal(GameState.Win, scene.gameMode.m_curGameState);
            // The win starts the fountain that spends the shots left. Twenty seconds let it finish
            // and the win dialog open.
            Assert.True(scene.bubbleFountain.IsRunning);
            Run(20f);

            var dialog = TopDialog<SimpleDialog>();
            var info = (WinDialogInfo)dialog.dialogInfo;
            Assert.Equal(DialogType.Type.Win, dialog.dialogType);
            Assert.Equal(0, scene.bubbleShooter.GetBubbleQueueCount());
            Assert.Equal(3, info.stars);
            // The reward is the three-star amount with the double-coins flag set, added to the
            // inventory.
            Assert.Equal(Profile.GetWinRewardCoins(3, true), info.rewardCoins);
            Assert.Equal(coins + info.rewardCoins, Profile.m_inventory.GetItemCount(InventoryItemType.Name.Coin));
            Assert.Equal(1, Profile.m_combatHistory.GetContinueResult(CombatHistory.ResultType.Victory, 3, CombatHistory.ResultType.None));
            // No interstitial is requested after this win.
            Assert.DoesNotContain("ShowGameAd", Log.ToString());

            // OK returns to the map. Level 1 keeps the dialog's stars and score, and level 2 is
            // unlocked.
            dialog.OnOkClicked();
            Run(3f);
            Assert.NotNull(LevelScene.Instance);
            var status = LevelManagerService.Instance.getLevelStatus(1);
            Assert.Equal(3, status.stars);
            Assert.Equal(info.score, status.score);
            Assert.False(LevelManagerService.Instance.getLevelStatus(2).isLocked);
            NoErrors();
        }
    
        [Fact]
        public void AQuickOkOnTheWinDialogLeavesTheNextLevelItsBoostersAndItsDragon()
        {
            // Five shots: a star still flies to the bar when the win dialog shows.
            Unlock(10);
            // This is the same three-cell board with five shots, and level 10 is unlocked.
            var scene = StartLevel(1, d => { d.cells.RemoveAll(c => c.row > 1 || c.col < 2 + c.row || c.col > 3); d.queue = 5; });
            Load(scene, BubbleColor.Color.Blue);
            ShootAt(scene, CellPosition(scene, 0, 1), 2f);
            // Single frames are stepped, at most 2000, until the win dialog opens, then OK is
            // pressed within 0.2 s while a star is still flying.
            for (int i = 0; i < 2000 && TopDialog<SimpleDialog>() == null; i++)
                Engine.Frame();
            Run(0.2f);
            TopDialog<SimpleDialog>().OnOkClicked();
            Run(3f);

            // Level 10 must then load with the full Add_10_Bubble bonus and its dragon.
            var next = LoadLevel(10, LevelDefinition.Load(10), 6f, PreGameBoosterType.Add_10_Bubble);
            Assert.Equal(LevelDefinition.Load(10).queue + 10, next.bubbleShooter.GetBubbleQueueCount());
            Assert.NotNull(Object.FindObjectOfType<DragonActorEntity>());
            NoErrors();
        }

        [Fact]
        public void ALossOffersMoreShotsWhichBoughtReviveWithOneLavaAndFourBubbles()
        {
            // With the shot spent, a LoseReplenishment offer opens. OK buys more shots, and play
            // resumes.
            var scene = LoseWithOneShot();
            Assert.Equal(GameState.Lose, scene.gameMode.m_curGameState);
            var offer = TopDialog<ReplenishmentDialog>();
            Assert.Equal(DialogType.Type.LoseReplenishment, offer.dialogType);

            offer.OnOkClicked();
            Run(1f);
            Assert.Equal(GameState.Playing, scene.gameMode.m_curGameState);
            Assert.Equal(1, scene.gameMode.m_playerReviveCount);
            // The coins are checked after the purchase. The revive is counted once and puts a lava
            // bubble first.
            Assert.Equal(50, Profile.m_inventory.GetItemCount(InventoryItemType.Name.Coin));
            Assert.Equal(BubbleType.Type.LavaBubble, scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First).m_bubbleType);
            Assert.Equal(5, scene.bubbleShooter.GetBubbleQueueCount());
            NoErrors();
        }

        [Fact]
        public void TheLoseDialogsRetryCostsAHeartAndReloadsAndItsQuitRecordsTheLossAndLoadsTheMap()
        {
            var scene = LoseWithOneShot();
            // Closing the offer opens the lose dialog, and by then the loss is recorded in the
            // combat history.
            TopDialog<SimpleDialog>().OnCloseClicked();
            Run(1f);
            var lose = TopDialog<SimpleDialog>();
            Assert.Equal(DialogType.Type.Lose, lose.dialogType);
            Assert.Equal(1, Profile.m_combatHistory.GetContinueResult(CombatHistory.ResultType.Lose, 3, CombatHistory.ResultType.None));

            // OK on the lose dialog is the retry. Up to 60 frames are stepped until the level body
            // stops simulating, and the walls' collision must be off by then too.
            lose.OnOkClicked();
            // The restart's intro holds the walls' collisions off with the level's until play begins.
            var levelBody = scene.levelTransform.bubblesObjectTr.GetComponent<Rigidbody2D>();
            for (int i = 0; i < 60 && levelBody.simulated; i++)
                Engine.Frame();
            Assert.False(levelBody.simulated || scene.envCollider.enableCollision);
            Run(3f);
            // The retry cost one heart, leaving 4. The level reloads its 30 grid bubbles and its
            // single shot.
            Assert.Equal(4, Profile.GetHealthCount());
            Assert.Equal(GameState.Playing, scene.gameMode.m_curGameState);
            Assert.Equal(30, scene.levelTransform.bubblesObjectTr.GetComponentsInChildren<BubbleLogicEntity>().Count(b => b.m_isAttachedToGrid));
            Assert.Equal(1, scene.bubbleShooter.GetBubbleQueueCount());
            // The restart shows the level's tutorial again, and a touch stops it again.
            Touch();
            // The second loss is then played. Closing the offer and then the lose dialog leads to
            // the map, a second recorded loss, and the fail analytics event.
            Assert.Null(TutorialManager.Instance.m_curTutorial);

            ShootAt(scene, FirstSlot(scene) + new Vector2(0f, 4f), 5f);
            TopDialog<SimpleDialog>().OnCloseClicked();
            Run(1f);
            TopDialog<SimpleDialog>().OnCloseClicked();
            Run(3f);
            Assert.NotNull(LevelScene.Instance);
            Assert.Equal(2, Profile.m_combatHistory.GetContinueResult(CombatHistory.ResultType.Lose, 3, CombatHistory.ResultType.None));
            Assert.Contains("Analytics: fail", Log.ToString());
            NoErrors();
        }
    
        [Fact]
        public void InUnlimitedLifeModeARetryWithoutHeartsIsFree()
        {
            var scene = LoseWithOneShot();
            // With no hearts but unlimited life, the retry still restarts play and takes no heart,
            // so hearts stay at 0.
            Profile.m_inventory.SetItem(InventoryItemType.Name.Heart, 0);
            Profile.m_playerUnlimitedLife.IsUnlimitedHealthMode = true;
            TopDialog<SimpleDialog>().OnCloseClicked();
            Run(1f);
            TopDialog<SimpleDialog>().OnOkClicked();
            Run(3f);
            Assert.Equal(GameState.Playing, scene.gameMode.m_curGameState);
            Assert.Equal(0, Profile.GetHealthCount());
            NoErrors();
        }

        [Fact]
        public void SurrenderAsksToQuitShowsAnInterstitialEveryThirdQuitThenTheLoseDialogsQuitGoesToTheMap()
        {
            // Level 6 open, past the levels without ads; two quits counted already.
            Unlock(6);
            // QuitCount 2 makes the next counted quit the third.
            PlayerPrefs.SetInt("QuitCount", 2);
            OnlineConfig("{'ad_ctrl': {'ad_delay': 0}, 'ad_ids': {'admob_full': 'am-i'}, 'ngs_ctrl': {'exe': 'on', 'admob': 1}}");
            var scene = StartLevel(1);
            var back = scene.GetComponentInChildren<MenuButton>(true);
            // At the first back press, closing the quit dialog cancels it, and play goes on.
            back.OnBackBtnClick();
            Run(0.5f);
            TopDialog<SimpleDialog>().OnCloseClicked();
            Run(0.5f);
            Assert.Equal(GameState.Playing, scene.gameMode.m_curGameState);

            back.OnBackBtnClick();
            Run(0.5f);
            Assert.Equal(DialogType.Type.QuitLevel, TopDialog<Dialog.Dialog>().dialogType);
            // Confirming the quit surrenders and shows one admob interstitial (am-i) for the third
            // quit. It also removes QuitCount, then opens the lose dialog.
            TopDialog<SimpleDialog>().OnOkClicked();
            Run(1f);
            Assert.Equal(GameState.Surrender, scene.gameMode.m_curGameState);
            Assert.False(PlayerPrefs.HasKey("QuitCount"));
            Assert.Equal(1, Count(Log.ToString(), "interstitial am-i shown"));
            var lose = TopDialog<SimpleDialog>();
            Assert.Equal(DialogType.Type.Lose, lose.dialogType);

            // Closing that dialog goes to the map and records one surrender.
            lose.OnCloseClicked();
            Run(4f);
            Assert.NotNull(LevelScene.Instance);
            Assert.Equal(1, Profile.m_combatHistory.GetContinueResult(CombatHistory.ResultType.Surrent, 1, CombatHistory.ResultType.None));
            NoErrors();
        }
    
        [Fact]
        public void ATappedBoosterLoadsItsBubbleWhichFiredIsConsumedAndAtZeroTheTapOffersMore()
        {
            // One lava bubble is saved, and level 3 opens the inventory tutorial.
            PlayerPrefs.SetInt("Inventory.LavaBubble", 1);
            var scene = StartLevel(3);
            var tutorial = (InventoryTutorial)TutorialManager.Instance.m_curTutorial;
            Assert.True(tutorial.m_running);
            var lava = scene.inventoryBar.GetComponentsInChildren<InventoryItem>(true).Single(i => i.type == InventoryItemType.Name.LavaBubble);
            // The count text shows the saved item count.
            Assert.Equal("1", ((Text)Get(lava, "_countText")).text);

            // A tap through the button ends the tutorial and loads lava with the Tutorials reason;
            // five items are in the bar.
            lava.GetComponent<Button>().onClick.Invoke();
            Run(0.5f);
            Assert.False(tutorial.m_running);
            Assert.Equal(5, scene.inventoryBar.GetComponentsInChildren<InventoryItem>(true).Length);
            var shot = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First);
            Assert.Equal(BubbleType.Type.LavaBubble, shot.m_bubbleType);
            Assert.Equal(BubbleSpawnReason.Tutorials, shot.m_spawnReason);

            // The tutorial's shot is free; the next one is the player's.
            ShootAt(scene, FirstSlot(scene) + new Vector2(0f, 4f), 1f);
            // The tutorial's shot leaves the count at 1.
            Assert.Equal(1, Profile.m_inventory.GetItemCount(InventoryItemType.Name.LavaBubble));
            // The player's own tap loads lava with the Inventory reason. Firing it spends the last
            // one, and the text follows to 0.
            lava.OnClick();
            Run(0.5f);
            Assert.Equal(BubbleSpawnReason.Inventory, scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First).m_spawnReason);
            ShootAt(scene, FirstSlot(scene) + new Vector2(-1f, 4f), 0.5f);
            Assert.Equal(0, Profile.m_inventory.GetItemCount(InventoryItemType.Name.LavaBubble));
            Assert.Equal("0", ((Text)Get(lava, "_countText")).text);
            // At zero, a tap opens the Replenishment dialog instead of loading lava.
            lava.OnClick();
            Assert.Equal(DialogType.Type.Replenishment, TopDialog<Dialog.Dialog>().dialogType);
            NoErrors();
        }
    
        [Fact]
        public void AfterLossesTheFreeVideoIsOfferedAndAFinishedVideoRevives()
        {
            // Only unity videos are configured, placed at the first play.
            OnlineConfig("{'video_ctrl': {'unity': 1, 'unity_pos': '1'}}");
            var scene = StartLevel(1, d => d.queue = 1);
            // Three recorded losses on level 1 come before this one, and this loss then offers a
            // free video.
            for (int i = 0; i < 3; i++)
                Profile.m_combatHistory.AddCombatInfo(1, CombatHistory.ResultType.Lose, 1000);
            ShootAt(scene, FirstSlot(scene) + new Vector2(0f, 4f), 5f);
            var offer = TopDialog<SimpleDialog>();
            Assert.Equal(DialogType.Type.FreeVideoAds, offer.dialogType);

            // OK plays the video. Once it finishes, the player revives with lava first and five
            // shots.
            offer.OnOkClicked();
            Run(2f);
            Assert.Equal(GameState.Playing, scene.gameMode.m_curGameState);
            Assert.Equal(BubbleType.Type.LavaBubble, scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First).m_bubbleType);
            Assert.Equal(5, scene.bubbleShooter.GetBubbleQueueCount());
            NoErrors();
        }

        [Fact]
        public void AReachedTargetWinsWithBubblesLeftWhichDrop()
        {
            // target 1: one bubble dropped to the target is enough to win.
            var scene = StartLevel(1, d => d.target = 1);
            // The target's drop handler is called directly. The win then drops every bubble still
            // on the grid.
            scene.gameMode.m_gamePlayTarget.OnDropToTarget();
            Run(1f);
            Assert.Equal(GameState.Win, scene.gameMode.m_curGameState);
            Assert.DoesNotContain(scene.levelTransform.bubblesObjectTr.GetComponentsInChildren<BubbleLogicEntity>(), b => b.m_isAttachedToGrid);
            NoErrors();
        }
    
        [Fact]
        public void WithoutCoinsTheOffersReportTheOtherCodeAndARetryWithoutHeartsLeavesTheLevel()
        {
            var scene = StartLevel(1, d => d.queue = 1);
            // With no coins and no hearts, OK on the offer cannot buy, so the game stays lost.
            Profile.m_inventory.SetItem(InventoryItemType.Name.Coin, 0);
            Profile.m_inventory.SetItem(InventoryItemType.Name.Heart, 0);
            ShootAt(scene, FirstSlot(scene) + new Vector2(0f, 4f), 5f);
            TopDialog<ReplenishmentDialog>().OnOkClicked();
            Run(1f);
            Assert.Equal(GameState.Lose, scene.gameMode.m_curGameState);
            // OK on the lose dialog asks for a retry without hearts, and the offer that opens is
            // for hearts.
            TopDialog<SimpleDialog>().OnOkClicked();
            Run(0.5f);
            var hearts = TopDialog<ReplenishmentDialog>();
            Assert.Equal(InventoryItemType.Name.Heart, ((ReplenishmentDialogInfo)hearts.dialogInfo).propsInfo.name);

            // OK there, still without coins, leaves the level for the map with hearts at 0.
            hearts.OnOkClicked();
            Run(3f);
            Assert.NotNull(LevelScene.Instance);
            Assert.Equal(0, Profile.GetHealthCount());
            NoErrors();
        }
    }
}
