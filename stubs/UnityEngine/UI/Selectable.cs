// Stand-in for UnityEngine.UI.Selectable (Unity engine): the interactable flag and the target graphic of a control.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable { get; set; } = true;

        // The target graphic when it is an Image.
        public Image image
        {
            get { return m_TargetGraphic as Image; }
        }
    }
}
