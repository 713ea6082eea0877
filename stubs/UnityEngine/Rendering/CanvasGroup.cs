// Stand-in for UnityEngine.CanvasGroup (Unity engine): alpha and interaction flag for a UI subtree (data only).
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}
