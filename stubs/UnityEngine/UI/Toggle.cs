// Stand-in for UnityEngine.UI.Toggle (Unity engine): an on/off control's state.
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
}
