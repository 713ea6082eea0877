// Stand-in for UnityEngine.NetworkReachability (Unity engine): the members used, with Unity's values.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }
}
