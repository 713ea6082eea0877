// Stand-in for Spine.AnimationState (Spine runtime): tracks of TrackEntry; every animation lasts one second and a
// non-looping entry is removed when it reaches its end.
namespace Spine
{
    public class AnimationState
    {
        const float AnimationDuration = 1f;

        readonly ExposedList<TrackEntry> tracks = new ExposedList<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(loop, AnimationDuration);
            if (trackIndex >= tracks.Count) tracks.Resize(trackIndex + 1);
            tracks.Items[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks.Items[trackIndex] : null;
        }

        public void ClearTrack(int trackIndex)
        {
            if (GetCurrent(trackIndex) != null) tracks.Items[trackIndex] = null;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks.Items[i];
                if (entry == null) continue;
                entry.TrackTime += delta;
                // Spine keeps a finished non-looping entry current, holding its last frame, until
                // that entry is replaced or cleared.
                if (!entry.Loop && entry.TrackTime >= entry.AnimationEnd) tracks.Items[i] = null;
            }
        }
    }
}
