// Stand-in for Spine.Skeleton (Spine runtime): no bones; keeps its time and the animations last applied to it.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        internal readonly List<string> posedAnimations = new List<string>();

        public float Time { get; set; }

        public void Update(float delta)
        {
            Time += delta;
        }
    }
}
