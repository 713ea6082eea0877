// Stand-in for Spine.TrackEntry (Spine runtime): one animation playing on a track of an AnimationState.
namespace Spine
{
    public class TrackEntry
    {
        internal TrackEntry(bool loop, float animationEnd)
        {
            Loop = loop;
            AnimationEnd = animationEnd;
        }

        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        public float AnimationEnd { get; set; }
    }
}
