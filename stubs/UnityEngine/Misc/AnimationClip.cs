// Stand-in for UnityEngine.AnimationClip (Unity engine): a named clip of one second with no curves.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length
        {
            get { return 1f; }
        }

        public void SampleAnimation(GameObject go, float time)
        {
            // No curves to apply: the pose is not modelled.
        }
    }
}
