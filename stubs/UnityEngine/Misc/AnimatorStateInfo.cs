// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): snapshot of an Animator layer's current state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string m_name;
        private readonly float m_normalizedTime;
        private readonly float m_speed;

        internal AnimatorStateInfo(string name, float normalizedTime, float speed)
        {
            m_name = name;
            m_normalizedTime = normalizedTime;
            m_speed = speed;
        }

        public float normalizedTime
        {
            get { return m_normalizedTime; }
        }

        public float length
        {
            get { return 1f; }
        }

        public float speed
        {
            get { return m_speed; }
        }

        public bool loop
        {
            get { return false; }
        }

        public bool IsName(string name)
        {
            return m_name != null && (name == m_name || name == "Base Layer." + m_name);
        }
    }
}
