// Stand-in for Spine.Event (Spine runtime): a key fired by a timeline, with its time and payload values.
namespace Spine
{
    public class Event
    {
        public Event(float time)
        {
            Time = time;
        }

        public float Time { get; private set; }
        public int Int;
        public float Float;
        public string String;
    }
}
