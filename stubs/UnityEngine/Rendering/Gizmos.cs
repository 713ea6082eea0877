// Stand-in for UnityEngine.Gizmos (Unity engine): editor debug drawing; the colour is held, the draws do nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius)
        {
            // Gizmos show only in the editor's scene view, which does not exist here.
        }
    }
}
