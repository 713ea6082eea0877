// Stand-in for UnityEngine.AnimationState (Unity engine): play state of one legacy clip (length 1 s, wrap mode Once).
namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal AnimationState(string name)
        {
            this.name = name;
        }

        public string name { get; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;

        // The clip lasts one second, so the normalized time is also the time in seconds.
        public float normalizedTime { get; set; }

        // Advances a playing state; a clip that runs past its end (or before its start when the speed is negative)
        // stops and rewinds, as WrapMode.Once does.
        internal void Advance(float dt)
        {
            if (!enabled)
            {
                return;
            }
            normalizedTime += dt * speed;
            if (normalizedTime >= 1f || normalizedTime < 0f)
            {
                Rewind();
            }
        }

        internal void Rewind()
        {
            enabled = false;
            normalizedTime = 0f;
        }
    }
}
