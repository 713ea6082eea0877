// Stand-in for Spine.Animation (Spine runtime): a named animation; every animation here lasts one second.
namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
