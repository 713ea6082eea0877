// Stand-in for UnityEngine.Event (Unity engine): named only as a parameter type in src; no members are used.
namespace UnityEngine
{
    public sealed class Event
    {
    }
}
