/*
 * Plays levels 1 to 10 and checks how each special bubble, effect and helper behaves once it is
 * hit or shot. Each test starts a level with PlayLevel, puts a shot of a given colour or type into
 * the shooter with Load, and fires it at a grid cell's world position with ShootAt. It then checks
 * NoErrors and looks up cells by (row, column) with At, where null means the cell is empty. Levels
 * are reused across tests, so the cell coordinates below depend on the layouts in the level data
 * files.
 */
using System.Linq;
using SolneDex.Bubble.Play;
using UnityEngine;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class SpecialTests : World
    {
        [Fact]
        public void SmallBombExplodesItsRadius()
        {
            var scene = PlayLevel(3);
            Load(scene, BubbleColor.Color.Red);
            // After a red shot at (2,5), cells (2,4) to (2,6) are empty and (2,7) is left
            // standing, so the small bomb clears its neighbours in the row but not cells two away.
            ShootAt(scene, CellPosition(scene, 2, 5));
            NoErrors();
            Assert.Null(At(scene, 2, 5));
            Assert.Null(At(scene, 2, 4));
            Assert.Null(At(scene, 2, 6));
            Assert.NotNull(At(scene, 2, 7));
        }

        [Fact]
        public void LightningStrikesItsRowAndTheBrickStandsUntilLava()
        {
            var scene = PlayLevel(3);
            Load(scene, BubbleColor.Color.Yellow);
            // The yellow shot clears row 2 from column 0 to column 7 but leaves row 1 alone. The
            // brick at (2,2) is still standing afterwards.
            ShootAt(scene, CellPosition(scene, 2, 3));
            NoErrors();
            Assert.Null(At(scene, 2, 0));
            Assert.Null(At(scene, 2, 7));
            Assert.NotNull(At(scene, 1, 0));
            var brick = At(scene, 2, 2);
            Assert.Equal(BubbleType.Type.BrickBubble, brick.m_bubbleType);

            // The same brick is then hit by lava, and its killedReason records that lava removed
            // it.
            Load(scene, BubbleColor.Color.None, BubbleType.Type.LavaBubble);
            ShootAt(scene, CellPosition(scene, 2, 2));
            NoErrors();
            Assert.Null(At(scene, 2, 2));
            Assert.Equal(BubbleHitType.HitByLava, brick.m_killable.killedReason);
        }

        [Fact]
        public void FireBurnsWhatItTouchesUntilTheGhost()
        {
            var scene = PlayLevel(4);
            var ghost = At(scene, 1, 3);
            // Load returns the bubble that was put into the shooter, so it can be checked after
            // the shot.
            var fire = Load(scene, BubbleColor.Color.None, BubbleType.Type.FireBubble);
            Assert.Equal(BubbleType.Type.FireBubble, fire.m_bubbleType);
            ShootAt(scene, CellPosition(scene, 2, 3));
            NoErrors();
            Assert.Null(At(scene, 2, 3));
            // The ghost at (1,3) is the same object as before, so the fire burned (2,3) but
            // stopped at the ghost.
            Assert.Same(ghost, At(scene, 1, 3));
            // After its run the fire bubble is not left spawned and alive.
            Assert.False(fire.IsSpawn && fire.m_isAlive);
        }

        [Fact]
        public void AnimalsAndTheLastGhostAreRescuedToTheTarget()
        {
            var scene = PlayLevel(4);
            var target = scene.gameMode.m_gamePlayTarget;
            Load(scene, BubbleColor.Color.Red);
            ShootAt(scene, CellPosition(scene, 1, 1));
            NoErrors();
            // The red match at (1,1) brings one rescue to the target.
            Assert.Equal(1, target.m_dropCount);
            Load(scene, BubbleColor.Color.Blue);
            ShootAt(scene, CellPosition(scene, 1, 5));
            Load(scene, BubbleColor.Color.Yellow);
            ShootAt(scene, CellPosition(scene, 2, 3));
            Load(scene, BubbleColor.Color.Green);
            ShootAt(scene, CellPosition(scene, 1, 4));
            NoErrors();
            // After the four matches the ghost at (1,3) is gone and the level target is met.
            Assert.Null(At(scene, 1, 3));
            Assert.True(target.isTargetAcquired);
        }

        [Fact]
        public void ThreeAndSixCellAnimalsAreRescued()
        {
            var scene = PlayLevel(8);
            // Level 8 has a six-cell animal anchored at (3,4).
            Assert.Equal(BubbleType.Type.Grid6AnimBubble, At(scene, 3, 4).m_bubbleType);
            Load(scene, BubbleColor.Color.Red);
            ShootAt(scene, CellPosition(scene, 1, 0));
            Load(scene, BubbleColor.Color.Blue);
            ShootAt(scene, CellPosition(scene, 1, 6));
            NoErrors();
            Assert.Null(At(scene, 2, 5));
            Assert.True(scene.gameMode.m_gamePlayTarget.isTargetAcquired);
        }

        [Fact]
        public void BombExplodesItsRadius()
        {
            var scene = PlayLevel(5);
            Load(scene, BubbleColor.Color.None, BubbleType.Type.BombBubble);
            ShootAt(scene, CellPosition(scene, 3, 3));
            NoErrors();
            // The cells next to the bomb in its row and the row above are cleared.
            Assert.Null(At(scene, 3, 2));
            Assert.Null(At(scene, 3, 4));
            Assert.Null(At(scene, 2, 3));
            // The bomb takes cell (4,4): (3,1) and (2,2) are three cells from it, beyond the blast.
            Assert.NotNull(At(scene, 3, 1));
            Assert.NotNull(At(scene, 2, 2));
            Assert.NotNull(At(scene, 3, 0));
            Assert.NotNull(At(scene, 0, 0));
        }

        [Fact]
        public void LavaMeltsItsMatch()
        {
            var scene = PlayLevel(5);
            Load(scene, BubbleColor.Color.None, BubbleType.Type.LavaBubble);
            // The lava melts (3,1) and the matching bubble at (3,2), leaves (3,0), and leaves a
            // LavaEffectEntity in the scene.
            ShootAt(scene, CellPosition(scene, 3, 1));
            NoErrors();
            Assert.Null(At(scene, 3, 1));
            Assert.Null(At(scene, 3, 2));
            Assert.NotNull(At(scene, 3, 0));
            Assert.NotNull(Object.FindObjectOfType<LavaEffectEntity>());
        }

        [Fact]
        public void RainbowMatchesAnyColour()
        {
            var scene = PlayLevel(5);
            Load(scene, BubbleColor.Color.None, BubbleType.Type.RainbowBubble);
            // A rainbow shot at (3,5) clears that cell and (3,6) whatever their colour, while
            // (3,0) stays.
            ShootAt(scene, CellPosition(scene, 3, 5));
            NoErrors();
            Assert.Null(At(scene, 3, 5));
            Assert.Null(At(scene, 3, 6));
            Assert.NotNull(At(scene, 3, 0));
        }

        [Fact]
        public void ChameleonChangesColourAfterAMatch()
        {
            var scene = PlayLevel(5);
            var chameleons = new[] { At(scene, 2, 2), At(scene, 2, 6) };
            // The chameleons' colours are copied before the shot so they can be compared
            // afterwards.
            var colors = chameleons.Select(c => c.m_bubbleColor).ToArray();
            Load(scene, BubbleColor.Color.Green);
            // Posted sound events are cleared so that the check at the end sees only sounds from
            // this shot.
            Fabric.EventManager.PostedEvents.Clear();
            ShootAt(scene, CellPosition(scene, 3, 0));
            NoErrors();
            Assert.Null(At(scene, 2, 0));
            // The arrays differ when at least one chameleon has changed colour.
            Assert.NotEqual(colors, chameleons.Select(c => c.m_bubbleColor).ToArray());
            foreach (var c in chameleons)
                Assert.Equal(scene.sceneSettings.getBubbleColorRealColor(c.m_bubbleColor), ((SpriteRenderer)Get(c.m_bubbleActor, "_bubbleSprite")).color);
            Assert.Contains("Sfx_Chameleon_Color PlaySound", Fabric.EventManager.PostedEvents.Select(e => e.ToString()));
        }

        [Fact]
        public void Award3GivesThreeExtraShots()
        {
            var scene = PlayLevel(6);
            int shots = scene.bubbleShooter.GetBubbleQueueCount();
            Load(scene, BubbleColor.Color.Red);
            // The shot is aimed 0.3 to the right of the award bubble's cell.
            ShootAt(scene, CellPosition(scene, 2, 4) + new Vector3(0.3f, 0f, 0f));
            NoErrors();
            Assert.Null(At(scene, 2, 4));
            // One shot is used and three are added: with 20 shots queued before the shot, 22
            // remain afterwards.
            Assert.Equal(shots - 1 + 3, scene.bubbleShooter.GetBubbleQueueCount());
        }

        [Fact]
        public void BlackHoleAbsorbsTheShotAndPullsItsNeighbours()
        {
            var scene = PlayLevel(6);
            var hole = At(scene, 2, 3);
            var shot = Load(scene, BubbleColor.Color.Red);
            // The shot is aimed 0.3 to the left of the hole, and the game runs 1 second for it to
            // be drawn in.
            ShootAt(scene, CellPosition(scene, 2, 3) - new Vector3(0.3f, 0f, 0f), 1f);
            NoErrors();
            Assert.Equal(BubbleHitType.AbsorbByBlackHole, shot.m_killable.killedReason);
            // The absorbed shot never joins the grid, and the hole stays in its cell.
            Assert.False(shot.m_isAttachedToGrid);
            Assert.Same(hole, At(scene, 2, 3));
            Assert.Contains("Sfx_BlackHole_Absorb PlaySound", Fabric.EventManager.PostedEvents.Select(e => e.ToString()));
            // Exactly one PointForceEntity is under the prefab factory, counting inactive
            // children.
            Assert.Single(scene.prefabFactory.transform.GetComponentsInChildren<PointForceEntity>(true));
        }

        [Fact]
        public void CollectedDiamondsFlyToTheTarget()
        {
            var scene = PlayLevel(6);
            var diamonds = Object.FindObjectsOfType<CollectionEntity>();
            // Level 6 starts with three diamonds.
            Assert.Equal(3, diamonds.Length);
            Load(scene, BubbleColor.Color.Green);
            // The game runs 4 seconds so the collected diamonds can finish their flight to the
            // target.
            ShootAt(scene, CellPosition(scene, 2, 0), 4f);
            NoErrors();
            Assert.Null(At(scene, 2, 1));
            // Two diamonds are counted and one is left on the board.
            Assert.Equal(2, scene.gameMode.m_gamePlayTarget.m_dropCount);
            Assert.Single(Object.FindObjectsOfType<CollectionEntity>());
        }

        [Fact]
        public void ARetryCountsNoDiamondOfTheClearedBoard()
        {
            var scene = PlayLevel(6);
            // As the lose cut scene's retry does.
            scene.gameLevel.ReloadLevel();
            scene.gameMode.OnRevive(ReviveReason.Restart);
            Run(3f);
            NoErrors();
            // After the reload the target count is back to 0 and all three diamonds are on the
            // board again.
            Assert.Equal(0, scene.gameMode.m_gamePlayTarget.m_dropCount);
            Assert.Equal(3, Object.FindObjectsOfType<CollectionEntity>().Length);
        }

        [Fact]
        public void DragonShieldRerollsOnAnotherColourAndBreaksOnItsOwn()
        {
            // The game runs 5 seconds so the dragon has landed on a shield before the test starts.
            var scene = PlayLevel(10, null, 5f);
            var shield = (DragonShieldBubbleLogic)At(scene, 2, 4);
            Assert.NotNull(shield.m_dragonLogic);
            var color = shield.m_bubbleColor;
            bool red = color == BubbleColor.Color.Red;
            // The shot colour is chosen to differ from the shield's colour; the aim column is 4
            // when the shield is red and 3 otherwise.
            Load(scene, red ? BubbleColor.Color.Blue : BubbleColor.Color.Red);
            ShootAt(scene, CellPosition(scene, 3, red ? 4 : 3));
            NoErrors();
            Assert.Same(shield, At(scene, 2, 4));
            // A hit of another colour leaves the same shield in place with a new colour.
            Assert.NotEqual(color, shield.m_bubbleColor);

            // A shot of the shield's own colour breaks it, and the game runs 5 seconds for the
            // dragon to move on.
            Load(scene, shield.m_bubbleColor);
            ShootAt(scene, CellPosition(scene, 3, 3), 5f);
            NoErrors();
            Assert.Null(At(scene, 2, 4));
            var top = new[] { At(scene, 0, 2), At(scene, 0, 5) }.Cast<DragonShieldBubbleLogic>();
            // The dragon lands on exactly one of the two top shields, (0,2) or (0,5).
            Assert.Single(top, s => s.m_dragonLogic != null);

            // Leaving the game recycles the dragon.
            var dragon = Object.FindObjectOfType<DragonActorEntity>();
            scene.Publish(new OnGameExitEvent());
            Run(0.2f);
            Assert.False(dragon.gameObject.activeSelf);
        }

        [Fact]
        public void ADragonHiddenOnItsWayToAShieldLeavesAndDoesNotLand()
        {
            // Only 1 second is run, so the dragon is still flying to its target shield.
            PlayLevel(10, null, 1f);
            var dragon = Object.FindObjectOfType<DragonActorEntity>();
            var shield = (DragonShieldBubbleLogic)Get(dragon, "_targetBubble");
            Assert.Null(shield.m_dragonLogic);
            dragon.Hide();
            Run(5f);
            NoErrors();
            // Once hidden in flight, the dragon never lands on the shield and is no longer
            // spawned.
            Assert.Null(shield.m_dragonLogic);
            Assert.False(dragon.IsSpawn);
        }

        [Fact]
        public void ThirdSlotUnlocks()
        {
            var scene = PlayLevel(1);
            // At the start of level 1 the shooter's third slot is locked.
            Assert.True(scene.bubbleShooter.m_thirdSlotIsLocked);
            scene.bubbleShooter.UnLockThirdSlot();
            Assert.False(scene.bubbleShooter.m_thirdSlotIsLocked);
        }

        [Fact]
        public void FrogStepsItsColourEachShotAndSpawnsABubbleAtTheWrap()
        {
            var scene = PlayLevel(9);
            // The frog sits at (0,4) and moves Blue, Green, Purple and back to Blue, one step per
            // shot.
            var frog = (FrogBubbleLogic)At(scene, 0, 4);
            for (int shot = 0; shot < 3; shot++)
            {
                Assert.Equal(shot == 0 ? FrogBubbleLogic.State.Blue : shot == 1 ? FrogBubbleLogic.State.Green : FrogBubbleLogic.State.Purple, frog.curState);
                // Before the frog wraps round, the cells below it at (1,3) and (1,4) are both
                // empty.
                Assert.Null(At(scene, 1, 3) ?? At(scene, 1, 4));
                Load(scene, BubbleColor.Color.Blue);
                ShootAt(scene, CellPosition(scene, 2, 0));
            }
            NoErrors();
            Assert.Equal(FrogBubbleLogic.State.Blue, frog.curState);
            // After the third shot the frog is back to Blue and a bubble with spawn reason
            // BubbleGenerator sits in one of those two cells.
            Assert.Equal(BubbleSpawnReason.BubbleGenerator, (At(scene, 1, 3) ?? At(scene, 1, 4)).m_spawnReason);
        }

        [Fact]
        public void AssimilateMatchesTwoAndSweepsItsRows()
        {
            var scene = PlayLevel(9);
            var shot = Load(scene, BubbleColor.Color.Red, BubbleType.Type.AssimilateBubble);
            Assert.Equal(BubbleType.Type.AssimilateBubble, shot.m_bubbleType);
            ShootAt(scene, CellPosition(scene, 2, 2), 1f);
            NoErrors();
            Assert.Null(At(scene, 2, 2));
            // The red assimilate shot at (2,2) clears that cell but leaves (2,1). Three skill
            // effect entities remain afterwards.
            Assert.NotNull(At(scene, 2, 1));
            Assert.Equal(3, Object.FindObjectsOfType<AssimilateSkillEffectEntity>().Length);
        }

        [Fact]
        public void CloudAndIceFallOffWhenTheirNeighboursMatch()
        {
            var scene = PlayLevel(2);
            // Level 2 has a clouded bubble at (2,2) and an iced bubble at (2,4).
            Assert.True(At(scene, 2, 2).HasAttrFlag(BubbleAttrFlag.Cloud));
            Assert.True(At(scene, 2, 4).HasAttrFlag(BubbleAttrFlag.Ice));
            Load(scene, BubbleColor.Color.Green);
            ShootAt(scene, CellPosition(scene, 3, 1));
            NoErrors();
            // The bubbles stay in their cells, and only their attribute flags drop to 0.
            Assert.Equal(0u, At(scene, 2, 2).Attr);
            Assert.Equal(0u, At(scene, 2, 4).Attr);
        }

        [Fact]
        public void DragonFlyFliesInScoresAHundredAHitAndFliesAway()
        {
            // The start cut scene brings it in.
            var scene = PlayLevel(1, null, 4f);
            var fly = Object.FindObjectOfType<DragonFlyEntity>();
            // At the end of the cut scene the fly sits at (1.6, 4).
            Assert.Equal(new Vector3(1.6f, 4f, 0f), fly.transform.position);
            // The hit limit is set to 2 so the test can hit it twice and then send it away.
            Set(Object.FindObjectOfType<BubbleGadgetManager>(), "_maxHitCount", 2);
            for (int hit = 1; hit <= 2; hit++)
            {
                // Each hit is a 2D ball with a physics body placed on the fly for 0.1 seconds and
                // then destroyed. Each hit adds 100 points, giving 100 and then 200.
                var ball = Make<CircleCollider2D>("Ball");
                ball.gameObject.AddComponent<Rigidbody2D>();
                ball.transform.position = fly.transform.position;
                Run(0.1f);
                Object.Destroy(ball.gameObject);
                Run(0.1f);
                Assert.Equal(100 * hit, scene.scoreManager.Score);
            }
            // Sent away again on its way out, it goes once and takes no new flight when pooled.
            fly.OnFlyAway();
            // Right after OnFlyAway no move tween is left on the fly.
            Assert.Null(Get(fly, "moveToTween"));
            Run(2f);
            NoErrors();
            Assert.False(fly.IsSpawn);
        }

        [Fact]
        public void PipiHelperPlaysHappyAtAMatch()
        {
            var scene = PlayLevel(1);
            var pipi = Object.FindObjectOfType<PipiHelperEntity>();
            var spine = pipi.GetComponentInChildren<SkeletonAnimation>();
            // Track 0 plays a looping animation until the match, and a non-looping one after it.
            Assert.True(spine.state.GetCurrent(0).Loop);
            Load(scene, BubbleColor.Color.Yellow);
            ShootAt(scene, CellPosition(scene, 3, 0), 0.8f);
            NoErrors();
            Assert.Null(At(scene, 3, 0));
            Assert.False(spine.state.GetCurrent(0).Loop);
        }

        [Fact]
        public void StarFliesToTheBarWhenTheScoreReachesIt()
        {
            var scene = PlayLevel(1);
            var stars = scene.playSceneUI.uiProgressBar.barStars;
            // Adding 100 points reaches the first star. After 1 second the star is still in flight
            // as a GetStarEntity, and the bar's first star is not lit yet.
            scene.scoreManager.AddScore(100);
            Run(1f);
            Assert.False(stars[0].IsImageOn);
            Assert.NotNull(Object.FindObjectOfType<GetStarEntity>());
            Run(2.5f);
            NoErrors();
            // After 3.5 seconds in all the first star is lit and the second is not.
            Assert.True(stars[0].IsImageOn);
            Assert.False(stars[1].IsImageOn);
        }

        [Fact]
        public void FireEndsAtTheSecondWall()
        {
            var scene = PlayLevel(3);
            // The stock bubble count is taken before the shot so the check at the end can measure
            // what the fire burned.
            int count = scene.bubbleTracker.stockBubbleCount;
            var fire = Load(scene, BubbleColor.Color.None, BubbleType.Type.FireBubble);
            // The fire is aimed up and to the left toward (-2.7, 3.5), so it reaches the walls.
            ShootAt(scene, new Vector3(-2.7f, 3.5f, 0f), 0.1f);
            var shootable = Object.FindObjectOfType<FireBubbleShootable>();
            Run(3f);
            NoErrors();
            // The fire stops after its second wall hit. It burns at least one stock bubble but not
            // all of them.
            Assert.Equal(2, Get(shootable, "_hitWallCount"));
            Assert.False(fire.IsSpawn && fire.m_isAlive);
            Assert.InRange(scene.bubbleTracker.stockBubbleCount, 1, count - 1);
        }
    }
}
