// Stand-in for UnityEngine.TrackedReference (Unity engine): base of AnimationState; true while the reference exists.
namespace UnityEngine
{
    public abstract class TrackedReference
    {
        public static implicit operator bool(TrackedReference exists)
        {
            return !ReferenceEquals(exists, null);
        }
    }
}
