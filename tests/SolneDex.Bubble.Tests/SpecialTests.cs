using System.Linq;
using SolneDex.Bubble.Play;
using UnityEngine;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class SpecialTests : World
    {
        static string Errors()
        {
            return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Take(2));
        }

        [Fact]
        public void SmallBombExplodesItsRadius()
        {
            var scene = PlaySpecials(3);
            Assert.True(Engine.Exceptions.Count == 0, Errors());
            Assert.Equal(BubbleType.Type.SmallBombBubble, At(scene, 2, 4).m_bubbleType);
        }
    }
}
