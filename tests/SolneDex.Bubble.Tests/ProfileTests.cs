/*
 * Checks that the player profile keeps its saved state and applies its rules: one-time flags,
 * mutes, coins, rewards, inventory events, hearts and the combat history. The tests that call
 * PrefsFile change state and then restart with NewStart, a quit and relaunch, or Engine.Reset.
 * They then read Profile again, so the values must come back from storage. The other tests check
 * rules on a fresh profile.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Result = SolneDex.Bubble.CombatHistory.ResultType;

namespace SolneDex.Bubble.Tests
{
    public class ProfileTests : World
    {
        [Fact]
        public void OneTimeFlagsAreKeptAcrossANewStart()
        {
            PrefsFile();
            PlayerProfile player = Profile;
            // A fresh profile is a first game, has not yet passed the lucky roll level, and holds
            // no challenge stars.
            Assert.True(player.PlayerIsFirstGame());
            Assert.True(player.IsFirstPassLuckyRollLevel());
            Assert.False(player.IsReceivedChallengeStar(6));
            player.markPlayerIsFirstGame();
            player.MarkFirstPassLuckyRollLevel();
            player.SaveReceivedChallengeStar(6);
            // Saving star 6 twice stores it once, so the stored key reads 6,12.
            player.SaveReceivedChallengeStar(6);
            player.SaveReceivedChallengeStar(12);
            player.m_inventory.AddItem(InventoryItemType.Name.Coin, 50);
            NewStart();

            player = Profile;
            Assert.False(player.PlayerIsFirstGame());
            Assert.False(player.IsFirstPassLuckyRollLevel());
            Assert.True(player.IsReceivedChallengeStar(6));
            Assert.True(player.IsReceivedChallengeStar(12));
            Assert.Equal("6,12", PlayerPrefs.GetString("ReceivedChallengeStars"));
            // Coins start at 200, so 200 + 50 = 250 survive the restart.
            Assert.Equal(250, player.m_inventory.GetItemCount(InventoryItemType.Name.Coin));
        }

        // Start the game, change the mutes and the coins, quit, start again: both are read back.
        [Fact]
        public void MutesAndCoinsAreKeptAcrossAQuitAndANewStart()
        {
            PrefsFile();
            // The first pass mutes the music, adds 30 coins and quits. The second pass launches
            // again, checks that the music is still muted and that coins are 200 + 30 = 230, then
            // breaks out.
            for (int start = 0; start < 2; start++)
            {
                Fabric.SwitchComponent music = AudioTree();
                Make<GameLauncher>();
                Engine.Frames(2);
                if (start == 1)
                {
                    Assert.True(music.Mute);
                    Assert.Equal(230, Profile.m_inventory.GetItemCount(InventoryItemType.Name.Coin));
                    break;
                }
                Audio.AudioManager.Instance.SetMusicMute(true);
                Profile.m_inventory.AddItem(InventoryItemType.Name.Coin, 30);
                Engine.ApplicationQuit();
                Engine.Reset();
            }
        }

        [Fact]
        public void ProfileRules()
        {
            PlayerProfile player = Profile;
            Assert.False(player.IsPlayerRated());
            // The evaluate dialog is needed with 10 but not with 9.
            Assert.True(player.IsNeedShowEvaluateDialog(10));
            Assert.False(player.IsNeedShowEvaluateDialog(9));
            Assert.False(player.HaveDiscountInfo());
            // Discount info exists once a countdown is stored, and disappears once the overtime
            // flag is set.
            PlayerPrefs.SetFloat(PlayerPropertyKey.DISCOUNT_INFO_COUNTDOWN_KEY, 60f);
            Assert.True(player.HaveDiscountInfo());
            PlayerPrefs.SetInt(PlayerPropertyKey.DISCOUNT_INFO_OVERTIME_KEY, 1);
            Assert.False(player.HaveDiscountInfo());

            // Rewards are 10 per star, doubled by the flag: 3 stars give 30, 2 stars doubled give
            // 40, and 0 stars give 0.
            Assert.Equal(30, player.GetWinRewardCoins(3, false));
            Assert.Equal(40, player.GetWinRewardCoins(2, true));
            Assert.Equal(0, player.GetWinRewardCoins(0, true));
        }

        [Fact]
        public void InventoryCountsRaiseTheirChangeEvent()
        {
            PlayerInventory inventory = Profile.m_inventory;
            var changes = new List<(InventoryItemType.Name, int)>();
            inventory.OnInventoryCountChange += (name, count) => changes.Add((name, count));

            inventory.AddItem(InventoryItemType.Name.FireBubble, 3);
            inventory.ConsumeItem(InventoryItemType.Name.FireBubble, 1);
            // Consuming 5 when only 2 are left changes nothing and raises no event, so the list
            // has no entry for it. SetItem then raises the event with 0.
            inventory.ConsumeItem(InventoryItemType.Name.FireBubble, 5);
            inventory.SetItem(InventoryItemType.Name.FireBubble, 0);
            inventory.SetItem(InventoryItemType.Name.DoubleCoins, 1);

            Assert.Equal(new[] { (InventoryItemType.Name.FireBubble, 3), (InventoryItemType.Name.FireBubble, 2),
                (InventoryItemType.Name.FireBubble, 0), (InventoryItemType.Name.DoubleCoins, 1) }, changes);
            Assert.Equal(0, inventory.GetItemCount(InventoryItemType.Name.FireBubble));
        }

        [Fact]
        public void HeartsAreSpentAndRestored()
        {
            PlayerProfile player = Profile;
            Assert.Equal(5, player.GetHealthCount());
            player.ConsumeHealth(2);
            Assert.Equal(3, player.GetHealthCount());
            // Restoring 4 from 3 stops at 5. Hearts added as items lift the count above that cap,
            // to 7.
            player.RestoreHealth(4);
            Assert.Equal(5, player.GetHealthCount());
            player.m_inventory.AddItem(InventoryItemType.Name.Heart, 2);
            player.RestoreHealth(1);
            Assert.Equal(7, player.GetHealthCount());

            // In unlimited mode, consuming leaves the count at 7.
            player.m_playerUnlimitedLife.IsUnlimitedHealthMode = true;
            player.ConsumeHealth(1);
            Assert.Equal(7, player.GetHealthCount());
        }

        [Fact]
        public void CombatHistoryStreaks()
        {
            PrefsFile();
            CombatHistory history = Profile.m_combatHistory;
            // Five results, oldest first: surrender, victory, loss, victory, victory.
            foreach (Result r in new[] { Result.Surrent, Result.Victory, Result.Lose, Result.Victory, Result.Victory })
                history.AddCombatInfo(1, r, 1000);

            Assert.True(history.HasContinueResult(Result.Victory, 3, Result.Surrent));
            // Counting back from the newest, the victory streak is 2 and the loss streak is 0.
            Assert.Equal(2, history.GetContinueResult(Result.Victory, 3, Result.None));
            Assert.Equal(0, history.GetContinueResult(Result.Lose, 3, Result.None));
            history.AddCombatInfo(2, Result.Lose, 1000);
            history.AddCombatInfo(2, Result.Lose, 1000);
            Assert.Equal(2, history.GetContinueResult(Result.Lose, 3, Result.None));
            Assert.True(history.HasContinueResult(Result.Lose, 3, Result.Surrent)); // victories passed over
            history.AddCombatInfo(2, Result.Surrent, 1000);
            Assert.False(history.HasContinueResult(Result.Victory, 1, Result.Surrent));

            history.WriteToFile();
            Engine.Reset();
            CombatHistory read = Profile.m_combatHistory;
            // After the reset the history is read back from the file: 5 + 3 = 8 plays.
            Assert.Equal(8, Profile.GetPlayCount());
            Assert.Equal(0, read.GetContinueResult(Result.Lose, 3, Result.Surrent));
            Assert.Equal(2, read.GetContinueResult(Result.Lose, 3, Result.Victory));
        }
    }
}
