// Stand-in for UnityEngine.Events.UnityAction (Unity engine): the zero- and one-argument callback delegates.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}
