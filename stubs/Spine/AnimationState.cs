// Stand-in for Spine.AnimationState (Spine runtime): tracks of TrackEntry; a non-looping entry is removed when it completes.
namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        internal const float AnimationDuration = 1f;

        readonly ExposedList<TrackEntry> tracks = new ExposedList<TrackEntry>();

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate End;
        public event TrackEntryDelegate Complete;

        public ExposedList<TrackEntry> Tracks
        {
            get { return tracks; }
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            ClearTrack(trackIndex);
            var entry = new TrackEntry(trackIndex, new Animation(animationName, AnimationDuration), loop);
            if (trackIndex >= tracks.Count) tracks.Resize(trackIndex + 1);
            tracks.Items[trackIndex] = entry;
            if (Start != null) Start(entry);
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks.Items[trackIndex] : null;
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry entry = GetCurrent(trackIndex);
            if (entry == null) return;
            tracks.Items[trackIndex] = null;
            if (End != null) End(entry);
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks.Items[i];
                if (entry == null) continue;
                float previous = entry.TrackTime;
                entry.TrackTime += delta;
                if (entry.Loop)
                {
                    if (entry.AnimationEnd <= 0) continue;
                    int cycles = (int)(entry.TrackTime / entry.AnimationEnd) - (int)(previous / entry.AnimationEnd);
                    for (int c = 0; c < cycles && GetCurrent(i) == entry; c++)
                        if (Complete != null) Complete(entry);
                }
                else if (entry.TrackTime >= entry.AnimationEnd)
                {
                    if (Complete != null) Complete(entry);
                    if (GetCurrent(i) == entry) ClearTrack(i);
                }
            }
        }

        public void Apply(Skeleton skeleton)
        {
            skeleton.posedAnimations.Clear();
            for (int i = 0; i < tracks.Count; i++)
                if (tracks.Items[i] != null) skeleton.posedAnimations.Add(tracks.Items[i].Animation.Name);
        }
    }
}
