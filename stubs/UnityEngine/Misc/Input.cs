// Stand-in for UnityEngine.Input (Unity engine): nothing is touched unless a test sets it through SetTouchCount
// (not Unity API); what is set holds until set again or the world is reset. There is no keyboard or mouse.
namespace UnityEngine
{
    public static class Input
    {
        private static int s_touchCount;

        public static int touchCount
        {
            get { return s_touchCount; }
        }

        // An Android player has no keyboard.
        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        // Unity simulates mouse button 0 with touches.
        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_touchCount > 0;
        }

        public static void SetTouchCount(int count)
        {
            s_touchCount = count;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Engine.ResetWorld += () => s_touchCount = 0;
        }
    }
}
