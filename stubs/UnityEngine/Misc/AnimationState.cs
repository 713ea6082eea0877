// Stand-in for UnityEngine.AnimationState (Unity engine): play state of one legacy clip (length 1 s, wrap mode Once).
namespace UnityEngine
{
    public sealed class AnimationState : TrackedReference
    {
        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public float time { get; set; }

        public float length
        {
            get { return 1f; }
        }

        public float normalizedTime
        {
            get { return time / length; }
            set { time = value * length; }
        }

        // Advances a playing state; a clip that runs past its end (or before its start when the
        // speed is negative) stops and rewinds, as WrapMode.Once does.
        internal void Advance(float dt)
        {
            if (!enabled)
            {
                return;
            }
            time += dt * speed;
            if (time >= length || time < 0f)
            {
                enabled = false;
                weight = 0f;
                time = 0f;
            }
        }
    }
}
