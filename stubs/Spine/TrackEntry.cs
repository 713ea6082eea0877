// Stand-in for Spine.TrackEntry (Spine runtime): one animation playing on a track of an AnimationState.
namespace Spine
{
    public class TrackEntry
    {
        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
            AnimationEnd = animation.Duration;
        }

        public int TrackIndex { get; private set; }
        public Animation Animation { get; private set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        public float AnimationEnd { get; set; }

        public bool IsComplete
        {
            get { return TrackTime >= AnimationEnd; }
        }

        public override string ToString()
        {
            return Animation == null ? "<none>" : Animation.Name;
        }
    }
}
