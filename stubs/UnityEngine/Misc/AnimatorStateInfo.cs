// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): snapshot of an Animator layer's current state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float normalizedTime)
        {
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }
    }
}
