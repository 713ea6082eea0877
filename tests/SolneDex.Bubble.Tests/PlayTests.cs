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

        [Fact]
        public void AimClampsTheAngleAndFiringMovesTheSlots()
        {
            var scene = PlayLevel(1, 2f);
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
    }
}
