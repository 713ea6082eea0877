// Stand-in for UnityEngine.Gizmos (Unity engine): editor debug drawing; the colour is held, the draws do nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        static Color s_Color = Color.white;

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterReset()
        {
            Engine.ResetWorld += () => s_Color = Color.white;
        }

        public static Color color
        {
            get { return s_Color; }
            set { s_Color = value; }
        }

        // Gizmos show only in the editor's scene view, which does not exist here.
        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
