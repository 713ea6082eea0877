// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity engine): event data tied to the event system that sends it.
namespace UnityEngine.EventSystems
{
    public class BaseEventData : AbstractEventData
    {
        readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }
    }
}
