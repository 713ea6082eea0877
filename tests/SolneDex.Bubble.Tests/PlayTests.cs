/*
 * Drives whole play scenes to check the shooter, the hex grid, popping, scoring and the walls.
 * Each test builds a scene with PlayLevel, either from a numbered level or from a LevelDefinition
 * made by Level. Most then load a chosen colour with Load, fire with Shoot or ShootAt, and step
 * the scene with Run or Engine.Frame. The asserts then read slots, cell contents, bubble states
 * and scores straight off the scene's managers.
 */
using System.Collections.Generic;
using System.Linq;
using SolneDex.Bubble.Play;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class PlayTests : World
    {
        // A level of the given rows (as in the level files), red and blue, 20 shots.
        static LevelDefinition Level(params string[] rows)
        {
            // Every cell is a RegularBubble. Only red and blue are listed as level colours, so a
            // yellow cell puts a colour on the board that the colour list does not hold.
            var def = new LevelDefinition { queue = 20 };
            def.colors.Add(BubbleColor.Color.Red);
            def.colors.Add(BubbleColor.Color.Blue);
            // The row index follows the argument order and the column follows the token position.
            // So Level("B B B . . B B B") puts six blues in row 0, at columns 0 to 2 and 5 to 7,
            // leaving a two-cell gap.
            for (int row = 0; row < rows.Length; row++)
            {
                var tokens = rows[row].Split(' ');
                for (int col = 0; col < tokens.Length; col++)
                {
                    // "." leaves the cell empty; R is red, B is blue, and any other token falls
                    // through to yellow.
                    if (tokens[col] != ".")
                        def.cells.Add(new LevelDefinition.Cell { row = row, col = col, type = BubbleType.Type.RegularBubble,
                            color = tokens[col] == "R" ? BubbleColor.Color.Red : tokens[col] == "B" ? BubbleColor.Color.Blue : BubbleColor.Color.Yellow, attr = "" });
                }
            }
            return def;
        }

        [Fact]
        public void AimClampsTheAngleAndFiringMovesTheSlots()
        {
            // Level 1 starts with 25 bubbles in the queue; the later queue and UI checks count
            // down from this.
            var scene = PlayLevel(1);
            var turret = Turret(scene);
            var slot = FirstSlot(scene);
            var first = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First);
            var second = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.Second);
            int count = scene.bubbleShooter.GetBubbleQueueCount();
            Assert.Equal(25, count);

            // A press 1 left of and 3 above the slot aims atan(1/3), about 18.4 degrees to the
            // left, which is inside the clamp.
            turret.OnPointerDown(Pointer(slot + new Vector2(-1f, 3f)));
            Assert.True(turret.m_isValidDrag);
            Assert.InRange(turret.m_shooterAngle, 18f, 19f);
            // Nearly level to the right: past the 80 degree clamp, so the drag is invalid.
            turret.OnPointerMove(Pointer(slot + new Vector2(3f, 0.1f), true));
            Assert.False(turret.m_isValidDrag);
            // A rightward tilt is stored as 360 minus the tilt, so the clamp at 80 degrees reads
            // 280.
            Assert.Equal(280f, turret.m_shooterAngle);
            // Below the bottom of the screen.
            turret.OnPointerMove(Pointer(new Vector2(0f, -0.5f), true));
            Assert.False(turret.m_isValidDrag);
            // The release comes at a valid aim, 0.5 right of and 3 above the slot.
            turret.OnPointerMove(Pointer(slot + new Vector2(0.5f, 3f), true));
            turret.OnPointerUp(Pointer(slot + new Vector2(0.5f, 3f), true));

            // Right after the release the first slot is already empty, while the shot is still in
            // the Ammo state with a BubbleShootable attached.
            Assert.Null(scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First));
            Assert.Equal(BubbleState.Ammo, first.m_currectState);
            Assert.NotNull(first.GetComponentInChildren<BubbleShootable>());
            Run(1f);
            // A second later the old second bubble has moved up and a fresh one fills the second
            // slot. The queue and its UI text have both dropped by one, to 24.
            Assert.Same(second, scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First));
            Assert.NotNull(scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.Second));
            Assert.Equal(count - 1, scene.bubbleShooter.GetBubbleQueueCount());
            Assert.Equal((count - 1).ToString(), ((UnityEngine.UI.Text)Get(Get(scene.bubbleShooter, "_uiQueueCount"), "_countText")).text);
            NoErrors();
        }

        [Fact]
        public void TheShotBouncesOffTheWallAndAttachesNextToTheBubbleItHits()
        {
            var scene = PlayLevel(1);
            var shot = Load(scene, BubbleColor.Color.Green);
            // Aiming 2 left and only 1.2 up sends the shot into the left wall before it reaches
            // the bubbles.
            Shoot(scene, FirstSlot(scene) + new Vector2(-2f, 1.2f));
            var shootable = shot.GetComponentInChildren<BubbleShootable>();
            bool bounced = false;
            // The loop ends once the shot is no longer spawned, or after 120 frames. A positive x
            // velocity after the leftward launch marks the bounce.
            for (int i = 0; i < 120 && shootable.IsSpawn; i++)
            {
                Engine.Frame();
                bounced |= shootable.m_velocity.x > 0f;
            }
            Run(1f);
            Assert.True(bounced);
            Assert.Equal(BubbleState.Attached, shot.m_currectState);
            var cell = shot.m_bubbleDef.hexPoint;
            // The attached shot is registered at its own cell, has grid neighbours, and sits
            // within 0.05 of that cell's centre.
            Assert.Same(shot, At(scene, cell));
            var neighbors = new List<BubbleLogicEntity>();
            scene.bubbleFinder.GetNeighborItem(shot, neighbors, true, true);
            Assert.NotEmpty(neighbors);
            Assert.True(Vector2.Distance(shot.transform.position, scene.gameLevel.CubicToWorldPosition(cell)) < 0.05f);
            NoErrors();
        }

        [Fact]
        public void AShotThroughAGapStopsAtTheRoof()
        {
            // Columns 3 and 4 of the only row are empty, so a shot straight up passes between the
            // blues and stops in the roof row, Y 0.
            var scene = PlayLevel(0, Level("B B B . . B B B"));
            var shot = Load(scene, BubbleColor.Color.Red);
            ShootAt(scene, FirstSlot(scene) + new Vector2(0f, 3f), 2f);
            Assert.Equal(0, shot.m_bubbleDef.hexPoint.Y);
            Assert.Equal(BubbleState.Attached, shot.m_currectState);
        }

        // Two reds under the roof hold two yellows; the dragonfly that the start brings in goes, so only the bubbles score.
        static GamePlayScene YellowsUnderTwoReds()
        {
            // Row 0 is a full blue roof, row 1 has reds at columns 3 and 4, and row 2 has yellows
            // at columns 5 and 6. The pop test shows the yellows hang from the reds: they turn to
            // Hang once the reds pop.
            var scene = PlayLevel(0, Level("B B B B B B B B", ". . . R R . .", ". . . . . Y Y ."));
            Object.FindObjectOfType<DragonFlyEntity>().OnFlyAway(0);
            return scene;
        }

        [Fact]
        public void ThreeOfAColourPopAndScoreAndWhatHangsFallsIntoTheBuckets()
        {
            var scene = YellowsUnderTwoReds();
            var yellow = At(scene, 2, 5);
            // Every bucket is set to 20, so the falling yellows add a known amount.
            foreach (var bucket in scene.bubbleCollector.GetComponentsInChildren<BubbleCollector>())
                bucket.baseScore = 20;
            var shot = Load(scene, BubbleColor.Color.Red);
            // The red shot lands by the two reds and the three pop for 30. The yellows lose their
            // hold and turn to Hang.
            ShootAt(scene, new Vector2(-0.35f, 8.24f), 0.8f);
            Assert.Null(At(scene, 1, 3));
            Assert.Null(At(scene, 1, 4));
            Assert.Equal(BubbleState.Hang, yellow.m_currectState);
            Assert.Equal(30, scene.scoreManager.Score);
            Run(3f);
            // Once both yellows reach the buckets the score is 30 + 2 × 20 = 70. The stock then
            // holds only the 8 blues of the roof.
            Assert.Equal(70, scene.scoreManager.Score);
            Assert.False(yellow.IsSpawn);
            Assert.Equal(8, scene.bubbleTracker.stockBubbleCount);
            NoErrors();
        }

        [Fact]
        public void ABubbleTakesDamageDiesByItsReasonAfterItsTimerAndShowsOrHides()
        {
            var scene = PlayLevel(1);
            var bubble = At(scene, 3, 0);
            // Hiding with the second argument true drops the actor and parks the bubble under the
            // disabled holder. Showing it again returns it to the level's bubble parent as
            // Attached.
            bubble.UpdateVisibility(Visibility.Invisible, true);
            Assert.Equal(BubbleState.Invisible, bubble.m_currectState);
            Assert.Null(bubble.m_bubbleActor);
            Assert.Same(scene.bubbleMananger.m_disableBubbleHolderTr, bubble.transform.parent);
            bubble.UpdateVisibility(Visibility.Visible);
            Assert.Equal(BubbleState.Attached, bubble.m_currectState);
            Assert.Same(scene.levelTransform.bubblesObjectTr, bubble.transform.parent);

            // With health 2, a touch hit reports that damage was taken but leaves the bubble
            // alive.
            bubble.m_health = 2;
            Assert.True(bubble.m_killable.takeDamage(null, BubbleHitType.HitByTouch));
            Assert.True(bubble.m_isAlive);
            // Another bubble's timer runs out the frame before: the new timer still counts at one speed.
            At(scene, 3, 6).m_killable.kill(BubbleHitType.HitByMatch3, 0f);
            Engine.Frame();
            // The bubble is killed with a 0.5 delay. At 0.3 it is still on the grid and dying; by
            // 0.8 its cell is empty and the two match kills have scored 20.
            bubble.m_killable.kill(BubbleHitType.HitByMatch3, 0.5f);
            Run(0.3f);
            Assert.True(bubble.m_isAttachedToGrid && bubble.m_killable.isDying);
            Run(0.5f);
            Assert.Null(At(scene, 3, 0));
            Assert.Equal(20, scene.scoreManager.Score);
            // By 1.3 the bubble is despawned and its state is back to None.
            Run(0.5f);
            Assert.False(bubble.IsSpawn);
            Assert.Equal(BubbleState.None, bubble.m_currectState);
            NoErrors();
        }

        [Fact]
        public void GridBubblesSpringBackAndAPointForcePushesThem()
        {
            var scene = PlayLevel(1);
            var bubble = At(scene, 3, 2);
            var cell = scene.gameLevel.CubicToWorldPosition(bubble.m_bubbleDef.hexPoint);
            // Shifted 0.2 right of its cell, with the anchor's velocity zeroed, the bubble must
            // spring back to within 0.01 of the cell in 1.5.
            bubble.transform.position = cell + new Vector3(0.2f, 0f, 0f);
            bubble.m_bubbleActor.m_bubbleAnchor.m_velocity = Vector2.zero;
            Run(1.5f);
            Assert.True(Vector2.Distance(bubble.transform.position, cell) < 0.01f);

            var force = scene.prefabFactory.SpawnEntity<PointForceEntity>(EntityType.Type.PointForce);
            // The force sits 0.7 left of the cell, inside its 1.5 radius, so it pushes the bubble
            // right. The largest rightward offset over 12 frames is kept.
            force.transform.position = cell + new Vector3(-0.7f, 0f, 0f);
            force.SetRadius(1.5f);
            force.ApplyForce(100f, 0.2f);
            float moved = 0f;
            for (int i = 0; i < 12; i++)
            {
                Engine.Frame();
                moved = Mathf.Max(moved, bubble.transform.position.x - cell.x);
            }
            Assert.True(moved > 0.01f);
            // Two more seconds bring the bubble back to its cell, and the force entity has
            // despawned by then.
            Run(2f);
            Assert.True(Vector2.Distance(bubble.transform.position, cell) < 0.01f);
            Assert.False(force.IsSpawn);
        }

        [Fact]
        public void TheTurretSwapsTheGuideTakesTheColourAndAColourOffTheBoardLeavesTheAmmo()
        {
            var scene = PlayLevel(0, Level("R R B B R R B B"));
            var first = Load(scene, BubbleColor.Color.Blue);
            var second = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.Second);
            second.SetColor(BubbleColor.Color.Red);
            var turret = Turret(scene);
            // A press and release on the turret itself swaps the two slots: first and second trade
            // places and nothing is fired.
            turret.OnPointerDown(Pointer(turret.transform.position));
            turret.OnPointerUp(Pointer(turret.transform.position));
            Run(1f);
            Assert.Same(second, scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First));
            Assert.Same(first, scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.Second));
            var guide = (ShooterIndicator)Get(scene.bubbleShooter, "shooterIndicator");
            // The guide's first dot takes the real colour of the new first bubble, red.
            Assert.Equal(scene.sceneSettings.getBubbleColorRealColor(BubbleColor.Color.Red), ((List<SpriteRenderer>)Get(guide, "_dots"))[0].color);

            // Killing columns 2, 3, 6 and 7 removes every blue from the board. The ammo manager
            // then holds no blue, and both the blue ammo and the queue head turn red, the only
            // colour left.
            foreach (var x in new[] { 2, 3, 6, 7 })
                At(scene, 0, x).m_killable.kill(BubbleHitType.HitByMatch3);
            Run(0.5f);
            Assert.False(scene.bubbleAmmoManager.HasTypeColor(new BubbleTypeColor(BubbleType.Type.RegularBubble, BubbleColor.Color.Blue)));
            Assert.Equal(BubbleColor.Color.Red, first.m_bubbleColor);
            Assert.Equal(BubbleColor.Color.Red, scene.bubbleAmmoManager.PeekAmmo(0).color);
            NoErrors();
        }

        [Fact]
        public void AColourOffTheBoardLeavesTheBubblesMovingIntoSlotsToo()
        {
            var scene = PlayLevel(0, Level("R R B B R R Y Y"));
            Load(scene, BubbleColor.Color.Red);
            var slot = scene.bubbleShooter.GetBubbleAmmoSlot(BubbleSlotName.Second);
            var moving = slot.m_bubble;
            moving.SetColor(BubbleColor.Color.Yellow);
            // Firing sends the yellow from slot 2 toward slot 1. After 0.1 it is still held as
            // that slot's dropping bubble, and the slot is busy.
            Shoot(scene, FirstSlot(scene) + new Vector2(0f, 4f));
            Run(0.1f);
            Assert.Same(moving, slot.m_dropingBubble);
            Assert.True(slot.IsBusy);
            // Removing both yellows while it moves recolours the moving bubble as well.
            At(scene, 0, 6).m_killable.kill(BubbleHitType.HitByMatch3);
            At(scene, 0, 7).m_killable.kill(BubbleHitType.HitByMatch3);
            Run(0.05f);
            Assert.NotEqual(BubbleColor.Color.Yellow, moving.m_bubbleColor);

            // The queue's bubble on its way into slot 2.
            for (int i = 0; i < 40 && slot.m_incomingBubble == null; i++)
                Run(0.05f);
            // The wait above gives up after 40 × 0.05 = 2. The incoming bubble is made blue and
            // then every blue is killed, so it must arrive red, the only colour left.
            var incoming = slot.m_incomingBubble;
            incoming.SetColor(BubbleColor.Color.Blue);
            At(scene, 0, 2).m_killable.kill(BubbleHitType.HitByMatch3);
            At(scene, 0, 3).m_killable.kill(BubbleHitType.HitByMatch3);
            Run(2f);
            Assert.Same(incoming, slot.m_bubble);
            Assert.Equal(BubbleColor.Color.Red, incoming.m_bubbleColor);
            NoErrors();
        }

        [Fact]
        public void ARemovalThatAsksForNoRunOutEventPublishesNone()
        {
            var scene = PlayLevel(0, Level("R R B B R R B B"));
            var events = new List<OnBubbleTypeRunOutEvent>();
            scene.OnEvent<OnBubbleTypeRunOutEvent>().Subscribe(e => events.Add(e));
            // Removing the four reds with the flag false takes the red count to zero without
            // publishing a run-out event.
            foreach (var x in new[] { 0, 1, 4, 5 })
                scene.bubbleTracker.RemoveBubbleFromStockmap(At(scene, 0, x).m_bubbleDef, false);
            Assert.Equal(0, scene.bubbleTracker.GetCount(new BubbleTypeColor(BubbleType.Type.RegularBubble, BubbleColor.Color.Red)));
            Assert.Empty(events);
        }

        [Fact]
        public void SixCombosStartSuperModeWhichDoublesTheScoreThatCountsUp()
        {
            var scene = PlayLevel(0, Level("R R B B B B B B"));
            var events = new List<OnSuperModeEvent>();
            scene.OnEvent<OnSuperModeEvent>().Subscribe(e => events.Add(e));
            // Five combos leave super mode off; the sixth, from the shot's pop, turns it on and
            // publishes a single super event.
            for (int i = 0; i < 5; i++)
                scene.comboTracker.AddCombo();
            Assert.False(scene.comboTracker.m_isSuperMode);
            Load(scene, BubbleColor.Color.Red);
            // The red shot joins the two reds at the top left, making a pop and the sixth combo.
            ShootAt(scene, new Vector2(-2.1f, 8.84f), 1f);
            Assert.Equal(6, scene.comboTracker.ComboCount);
            Assert.True(scene.comboTracker.m_isSuperMode);
            Assert.True(events.Single().IsSuper);
            Assert.Equal("40", scene.bubbleCollector.GetComponentsInChildren<BubbleCollector>()[1].IndicatorScore.text);
            Assert.Equal(60, scene.scoreManager.Score);
            var text = (TMPro.TextMeshProUGUI)Get(scene.playSceneUI.uiScore, "scoreText");
            // The shown score counts up: right after the pop it does not yet read 60, and a second
            // later it does.
            Assert.NotEqual("60", text.text);
            Run(1f);
            Assert.Equal("60", text.text);
        }

        [Fact]
        public void TwoOfAColourDoNotPopAndBreakTheCombo()
        {
            // One red on the board plus the red shot makes only two, so nothing pops. The shot
            // stays attached, the combo of 1 drops to 0, and nothing scores.
            var scene = PlayLevel(0, Level("R B B B B B B B"));
            scene.comboTracker.AddCombo();
            var shot = Load(scene, BubbleColor.Color.Red);
            ShootAt(scene, new Vector2(-2.1f, 8.84f), 1f);
            Assert.Equal(BubbleState.Attached, shot.m_currectState);
            Assert.NotNull(At(scene, 0, 0));
            Assert.Equal(0, scene.comboTracker.ComboCount);
            Assert.Equal(0, scene.scoreManager.Score);
        }

        [Fact]
        public void WithoutBucketsAFallingBubbleLeavesThroughTheEscapeTrigger()
        {
            var scene = YellowsUnderTwoReds();
            var yellow = At(scene, 2, 5);
            // With the buckets disabled, the falling yellows leave through the escape trigger.
            // They despawn, add nothing to the 30, and the log records CollectEscapeBubble.
            scene.bubbleCollector.gameObject.SetActive(false);
            Load(scene, BubbleColor.Color.Red);
            ShootAt(scene, new Vector2(-0.35f, 8.24f), 4f);
            Assert.False(yellow.IsSpawn);
            Assert.Equal(30, scene.scoreManager.Score);
            Assert.Contains("CollectEscapeBubble", Log.ToString());
        }

        [Fact]
        public void TheWallsRoofAndTriggersAreLaidOutForThePlayArea()
        {
            var scene = PlayLevel(1);
            var env = scene.envCollider;
            var area = scene.gameLevel.m_playArea;
            // Wall positions match the play area to 3 decimal places; the level bottom trigger
            // sits 1 below the area.
            Assert.Equal(area.xMin, env.leftWall.transform.position.x, 3);
            Assert.Equal(area.xMax, env.rightWall.transform.position.x, 3);
            Assert.Equal(area.yMax, env.topWall.transform.position.y, 3);
            Assert.False(env.topWall.m_canBounce || env.leftTrigger.enabled || env.bottomTrigger.enabled);
            Assert.True(env.leftWall.m_canBounce && env.enableCollision);
            Assert.Equal(area.yMin - 1f, env.levelBottomTrigger.transform.position.y, 3);

            // Level 7 has a bouncing roof and an enabled left trigger, unlike level 1.
            var wheel = PlayLevel(7);
            Assert.True(wheel.envCollider.topWall.m_canBounce && wheel.envCollider.leftTrigger.enabled);
        }

        [Fact]
        public void EveryCellsCentreMapsBackToItsCell()
        {
            var scene = PlayLevel(1);
            // The loops cover seven rows, Y 0 down to -6, and columns -2 to 9. Each cell centre,
            // and a point 0.3 right of and 0.15 above it, must map back to the same cell.
            for (int y = -6; y <= 0; y++)
                for (int x = -2; x < 10; x++)
                {
                    var point = new HexPoint(x, y);
                    var centre = scene.gameLevel.CubicToWorldPosition(point);
                    Assert.Equal(point, scene.gameLevel.WorldPositionToCubic(centre));
                    Assert.Equal(point, scene.gameLevel.WorldPositionToCubic(centre + new Vector3(0.3f, 0.15f, 0f)));
                }
            Assert.Equal(new HexPoint(3, -3), GameLevel.LevelCellToCubic(3, 1));
            // The six neighbours touch the cell: their centres are two cell radii away.
            var origin = scene.gameLevel.CubicToWorldPosition(new HexPoint(3, -2));
            foreach (var dir in new[] { HexPoint.East, HexPoint.West, HexPoint.NorthEast, HexPoint.NorthWest, HexPoint.SouthEast, HexPoint.SouthWest })
                Assert.Equal(0.7f, Vector3.Distance(origin, scene.gameLevel.CubicToWorldPosition(new HexPoint(3, -2) + dir)), 3);
        }
    }
}
