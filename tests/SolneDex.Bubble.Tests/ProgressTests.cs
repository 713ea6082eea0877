/*
 * Tests that level progress, the timed unlock of the second stage, the mapping of levels to stages
 * and pages, and the level and price data read from the data files all come out as the services
 * report them. The progress tests save through LevelManagerService and then call NewStart. After
 * that they fetch Instance again, so every assertion reads what was loaded back rather than what
 * stayed in memory.
 */
using System;
using System.Linq;
using SolneDex.Bubble.Dialog;
using SolneDex.Core;
using UnityEngine;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class ProgressTests : World
    {
        [Fact]
        public void ProgressIsReadBackAfterANewStart()
        {
            PrefsFile();
            var levels = LevelManagerService.Instance;
            levels.updateScore(1, 900);
            levels.updateStars(1, 3);
            levels.saveLevelData(1);
            // A second, worse result for level 1 is saved on top of the first, and after the
            // restart the record still reads 900 and 3 stars, so a save never lowers the best
            // result.
            levels.updateScore(1, 500);
            levels.updateStars(1, 1);
            levels.saveLevelData(1);
            levels.unlockLevel(2);
            levels.saveLevelData(2);
            // The last played level is set directly and not saved through saveLevelData, yet it is
            // still 2 after the restart.
            levels.m_RecordLastPlayLevel = 2;
            NewStart();

            levels = LevelManagerService.Instance;
            Assert.Equal(900, levels.getLevelStatus(1).score);
            Assert.Equal(3, levels.getLevelStatus(1).stars);
            Assert.False(levels.getLevelStatus(2).isLocked);
            // Level 3 was never unlocked, so it stays locked and getLastUnlockLevel reports 2.
            Assert.True(levels.getLevelStatus(3).isLocked);
            Assert.Equal(2, levels.getLastUnlockLevel());
            Assert.Equal(2, levels.m_RecordLastPlayLevel);
        }

        [Fact]
        public void StageOpensWhenItsCountdownEndsAcrossANewStart()
        {
            PrefsFile();
            // With a frame time of 1, Run counts in the same units as the countdown, so 1000 + 790
            // = 1790 is still short of it and 1810 has passed it.
            Engine.FrameTime = 1f;
            var levels = LevelManagerService.Instance;
            Assert.False(levels.isLockedMap(1));
            Assert.True(levels.isLockedMap(2));
            levels.StartUnlockStageCountDown();
            Run(1000);
            levels.StartUnlockStageCountDown(); // a running countdown is not restarted
            NewStart();
            // The frame time is set again after the restart so the rest of the countdown runs at
            // the same step.
            Engine.FrameTime = 1f;

            levels = LevelManagerService.Instance;
            int raised = 0;
            // The handler is attached to the instance that exists after the restart, which is the
            // one that finishes the countdown.
            levels.OnStageLockStatusChange += () => raised++;
            Run(790);
            Assert.True(levels.isLockedMap(2));
            Assert.Equal(0, raised);
            Run(20);
            Assert.False(levels.isLockedMap(2));
            Assert.Equal(1, raised);
            // Level 7 is the first level of stage 2, as the mapping in LevelsByStageAndPage shows,
            // so it opens together with the stage.
            Assert.False(levels.getLevelStatus(7).isLocked);
            NewStart();
            // The opened stage stays open through a further restart without any explicit save in
            // the test.
            Assert.False(LevelManagerService.Instance.isLockedMap(2));
        }

        [Fact]
        public void LevelsByStageAndPage()
        {
            var levels = LevelManagerService.Instance;
            // Levels 1 to 6 belong to stage 1 and levels 7 to 12 to stage 2; levels 0 and 13 fall
            // outside both ranges and give 0.
            Assert.Equal(new[] { 0, 1, 1, 2, 2, 0 }, new[] { 0, 1, 6, 7, 12, 13 }.Select(levels.getMapIndexByLevelName));
            // Each stage has pages of three levels: levels 3 and 7 open a page at index 0, while
            // levels 4 and 12 sit on page 1.
            Assert.Equal(new[] { 0, 1, 0, 1 }, new[] { 3, 4, 7, 12 }.Select(levels.getSubPageIndexByLevelName));
            Assert.True(levels.isAvailableLevel(12));
            Assert.False(levels.isAvailableLevel(13));
            Assert.Null(levels.getLevelStatus(13));
            // A new game starts with level 1 as the last unlocked level.
            Assert.Equal(1, levels.getLastUnlockLevel());

            // Screen-snapshot mode shows every level open without changing the records.
            LocalPushManager.isScreenSnapShotMode = true;
            Assert.False(levels.getLevelStatus(5).isLocked);
            // The flag is static, so it is reset here before the next assertion and so that it
            // does not carry into other tests.
            LocalPushManager.isScreenSnapShotMode = false;
            Assert.True(levels.getLevelStatus(5).isLocked);
        }

        [Fact]
        public void LevelLayoutsAreReadFromTheDataFiles()
        {
            // Enumerable.Range(1, 12) loads levels 1 to 12, so all[i] holds level i + 1.
            var all = Enumerable.Range(1, 12).Select(LevelDefinition.Load).ToList();
            Assert.Null(LevelDefinition.Load(13));
            // Every GameMode value is used by at least one of the twelve levels, and no level uses
            // a value outside the enum.
            Assert.Equal(Enum.GetValues<LevelDefinition.GameMode>(), all.Select(l => l.mode).Distinct().OrderBy(m => m));
            // Every bubble type that the play scene has a logic for but the fire and lava shots.
            var handled = new[] { "RegularBubble", "GhostBubble", "LightBubble", "BrickBubble", "SmallBombBubble", "BlackHoleBubble",
                "BombBubble", "Award3Bubble", "WindMillBubble", "BubbleGenerator", "ChameleonBubble", "RainbowBubble",
                "Grid1AnimBubble", "Grid3AnimBubble", "DragonShieldBubble", "Grid6AnimBubble", "AssimilateBubble" };
            var types = all.SelectMany(l => l.cells.Select(c => c.type)).Distinct();
            // The sets must match exactly, so the test fails both when a level uses a type missing
            // from the list and when a listed type appears in no level.
            Assert.Equal(handled.OrderBy(t => t), types.Select(t => t.ToString()).OrderBy(t => t));

            var level2 = all[1];
            // Single also checks that only one cell sits at row 0, column 2.
            var iced = level2.cells.Single(c => c.row == 0 && c.col == 2);
            Assert.Equal(BubbleType.Type.RegularBubble, iced.type);
            Assert.Equal(BubbleColor.Color.Red, iced.color);
            Assert.Equal("Ice", iced.attr);
            Assert.Equal(4, level2.colors.Count);
            Assert.Equal(28, level2.queue);
            // all[9] is level 10.
            var shield = all[9].cells.First(c => c.type == BubbleType.Type.DragonShieldBubble);
            Assert.Equal(BubbleColor.Color.Red, shield.color);
        }

        [Fact]
        public void PricesUnlockPropsAndChallengesAreReadFromTheDataFiles()
        {
            var resources = ResourceManager.Instance;
            // A fire bubble refill costs 100 coins and gives 3 bubbles.
            ReplenishmentPropsInfo fire = resources.getSalePropsInfo().getInfoByName(InventoryItemType.Name.FireBubble);
            Assert.Equal(100, fire.spentCoin);
            Assert.Equal(3, fire.replenishmentNumber);
            // Coin has no sale entry, so the lookup returns null.
            Assert.Null(resources.getSalePropsInfo().getInfoByName(InventoryItemType.Name.Coin));
            // getFiledReplenishmentProps is a separate entry from the named props, and it gives 5.
            Assert.Equal(5, resources.getSalePropsInfo().getFiledReplenishmentProps().replenishmentNumber);

            // Level 3 unlocks the fire bubble, and level 4 unlocks no prop.
            Assert.Equal(InventoryItemType.Name.FireBubble, resources.getUnluckPropsInfo().existUnluckLevel(3).name);
            Assert.Null(resources.getUnluckPropsInfo().existUnluckLevel(4));

            // Index 0 is the first star challenge: reaching 6 stars pays 100 coins.
            ChallengeGameStarsInfo first = resources.getChallengeStarsInfo()[0];
            Assert.Equal(6, first.requestStars);
            Assert.Equal(InventoryItemType.Name.Coin, first.rewardName);
            Assert.Equal(100, first.rewardNumber);
        }
    }
}
