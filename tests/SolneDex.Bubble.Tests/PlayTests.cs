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
        // A touch on the turret at a world point, as the scene's event trigger hands it on.
        static PointerEventData Touch(Vector2 world, bool dragging = false)
        {
            var screen = GamePlayScene.Instance.mainCamera.WorldToScreenPoint(world);
            return new PointerEventData(null) { position = screen, dragging = dragging };
        }

        static BubbleTurret Turret(GamePlayScene scene)
        {
            return (BubbleTurret)scene.bubbleShooter.m_bubbleTurret;
        }

        static Vector2 FirstSlot(GamePlayScene scene)
        {
            return scene.bubbleShooter.GetFirstSlotPosition();
        }

        // Drags from the first slot toward the world point and lets go there.
        static BubbleLogicEntity Shoot(GamePlayScene scene, Vector2 target)
        {
            var turret = Turret(scene);
            var shot = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First);
            turret.OnPointerDown(Touch(target));
            turret.OnPointerMove(Touch(target, true));
            turret.OnPointerUp(Touch(target, true));
            return shot;
        }

        static string Errors()
        {
            return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Take(2));
        }

        // A level of the given rows (as in the level files), red and blue, 20 shots.
        static LevelDefinition Level(params string[] rows)
        {
            var def = new LevelDefinition { queue = 20 };
            def.colors.Add(BubbleColor.Color.Red);
            def.colors.Add(BubbleColor.Color.Blue);
            for (int row = 0; row < rows.Length; row++)
            {
                var tokens = rows[row].Split(' ');
                for (int col = 0; col < tokens.Length; col++)
                {
                    if (tokens[col] != ".")
                        def.cells.Add(new LevelDefinition.Cell { row = row, col = col, type = BubbleType.Type.RegularBubble,
                            color = tokens[col] == "R" ? BubbleColor.Color.Red : tokens[col] == "B" ? BubbleColor.Color.Blue : BubbleColor.Color.Yellow, attr = "" });
                }
            }
            return def;
        }

        static BubbleLogicEntity At(GamePlayScene scene, int x, int y)
        {
            var item = scene.gameLevel.levelData.GetLevelItemInfo(new HexPoint(x, y));
            return item == null ? null : item.m_bubbleLogic;
        }

        static BubbleLogicEntity Loaded(GamePlayScene scene, BubbleColor.Color color)
        {
            var bubble = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First);
            bubble.SetColor(color);
            return bubble;
        }

        [Fact]
        public void AimClampsTheAngleAndFiringMovesTheSlots()
        {
            var scene = PlayLevel(1);
            var turret = Turret(scene);
            var slot = FirstSlot(scene);
            var first = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First);
            var second = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.Second);
            int count = scene.bubbleShooter.GetBubbleQueueCount();
            Assert.Equal(25, count);

            turret.OnPointerDown(Touch(slot + new Vector2(-1f, 3f)));
            Assert.True(turret.m_isValidDrag);
            Assert.InRange(turret.m_shooterAngle, 18f, 19f);
            // Nearly level to the right: past the 80 degree clamp, so the drag is invalid.
            turret.OnPointerMove(Touch(slot + new Vector2(3f, 0.1f), true));
            Assert.False(turret.m_isValidDrag);
            Assert.Equal(280f, turret.m_shooterAngle);
            // Below the bottom of the screen.
            turret.OnPointerMove(Touch(new Vector2(0f, -0.5f), true));
            Assert.False(turret.m_isValidDrag);
            turret.OnPointerMove(Touch(slot + new Vector2(0.5f, 3f), true));
            turret.OnPointerUp(Touch(slot + new Vector2(0.5f, 3f), true));

            Assert.Null(scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First));
            Assert.Equal(BubbleState.Ammo, first.m_currectState);
            Assert.NotNull(first.GetComponentInChildren<BubbleShootable>());
            Run(1f);
            Assert.Same(second, scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First));
            Assert.NotNull(scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.Second));
            Assert.Equal(count - 1, scene.bubbleShooter.GetBubbleQueueCount());
            Assert.Equal(count - 1, ((UIBubbleQueueCount)Get(scene.bubbleShooter, "_uiQueueCount")).m_count);
            Assert.True(Errors() == "", Errors());
        }

        [Fact]
        public void TheShotBouncesOffTheWallAndAttachesNextToTheBubbleItHits()
        {
            var scene = PlayLevel(1);
            var shot = Loaded(scene, BubbleColor.Color.Green);
            Shoot(scene, FirstSlot(scene) + new Vector2(-2f, 1.2f));
            var shootable = shot.GetComponentInChildren<BubbleShootable>();
            bool bounced = false;
            for (int i = 0; i < 120 && shootable.IsSpawn; i++)
            {
                Engine.Frame();
                bounced |= shootable.m_velocity.x > 0f;
            }
            Run(1f);
            Assert.True(bounced);
            Assert.Equal(BubbleState.Attached, shot.m_currectState);
            var cell = shot.m_bubbleDef.hexPoint;
            Assert.Same(shot, At(scene, cell.X, cell.Y));
            var neighbors = new List<BubbleLogicEntity>();
            scene.bubbleFinder.GetNeighborItem(shot, neighbors, true, true);
            Assert.NotEmpty(neighbors);
            Assert.True(Vector2.Distance(shot.transform.position, scene.gameLevel.CubicToWorldPosition(cell)) < 0.05f);
            Assert.True(Errors() == "", Errors());
        }

        [Fact]
        public void AShotThroughAGapStopsAtTheRoof()
        {
            var scene = PlayLevel(0, Level("B B B . . B B B"));
            var shot = Loaded(scene, BubbleColor.Color.Red);
            Shoot(scene, FirstSlot(scene) + new Vector2(0f, 3f));
            Run(2f);
            Assert.Equal(0, shot.m_bubbleDef.hexPoint.Y);
            Assert.Equal(BubbleState.Attached, shot.m_currectState);
        }

        [Fact]
        public void ThreeOfAColourPopAndScoreAndWhatHangsFallsIntoTheBuckets()
        {
            var scene = PlayLevel(0, Level("B B B B B B B B", ". . . R R . .", ". . . . . Y Y ."));
            var yellow = At(scene, 6, -2);
            foreach (var bucket in scene.bubbleCollector.GetComponentsInChildren<BubbleCollector>())
                bucket.baseScore = 20;
            var shot = Loaded(scene, BubbleColor.Color.Red);
            Shoot(scene, new Vector2(-0.35f, 8.24f));
            Run(0.8f);
            Assert.Null(At(scene, 4, -1));
            Assert.Null(At(scene, 5, -1));
            Assert.Equal(BubbleState.Hang, yellow.m_currectState);
            Assert.Equal(30, scene.scoreManager.Score);
            Run(3f);
            Assert.Equal(70, scene.scoreManager.Score);
            Assert.False(yellow.IsSpawn);
            Assert.Equal(8, scene.bubbleTracker.stockBubbleCount);
            Assert.True(Errors() == "", Errors());
        }
    }
}
