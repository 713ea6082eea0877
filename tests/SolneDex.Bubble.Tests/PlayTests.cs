using System.Linq;
using SolneDex.Bubble.Play;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class PlayTests : World
    {
        [Fact]
        public void Smoke()
        {
            var scene = PlayLevel(1, 2f);
            var first0 = scene == null ? null : scene.bubbleShooter.GetBubbleAmmoSlot(BubbleSlotName.First);
            if (scene == null || first0.m_bubble == null)
                Assert.Fail(string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Take(3)) + "\nLOG:" + Log.ToString().Substring(0, System.Math.Min(3000, Log.ToString().Length)));
            var first = scene.bubbleShooter.GetBubbleAmmoSlot(BubbleSlotName.First);
            Assert.NotNull(first.m_bubble);
        }
    }
}
