// Stand-in for UnityEngine.ParticleSystem (Unity engine): play state only, no particles; starts stopped.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [System.NonSerialized]
        private bool m_playing;

        public bool isPlaying
        {
            get { return m_playing; }
        }

        public void Play(bool withChildren = true)
        {
            Set(withChildren, true);
        }

        public void Stop(bool withChildren = true)
        {
            Set(withChildren, false);
        }

        private void Set(bool withChildren, bool playing)
        {
            m_playing = playing;
            if (withChildren)
            {
                foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
                {
                    p.m_playing = playing;
                }
            }
        }
    }
}
