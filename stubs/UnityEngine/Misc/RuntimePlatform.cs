// Stand-in for UnityEngine.RuntimePlatform (Unity engine): the member used, with Unity's value.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11
    }
}
