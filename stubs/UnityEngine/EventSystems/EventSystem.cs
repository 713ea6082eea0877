// Stand-in for UnityEngine.EventSystems.EventSystem (Unity engine): the scene's event system; a tap is a call of the
// handler the scene wires, so it dispatches nothing itself.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
    }
}
