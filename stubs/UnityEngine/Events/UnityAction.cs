// Stand-in for UnityEngine.Events.UnityAction (Unity engine): the zero-argument callback delegate.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
