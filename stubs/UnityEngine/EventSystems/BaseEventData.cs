// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity engine): event data tied to the event system that sends
// it; the game reads nothing of that system, so it is not held.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
