// Stand-in for UnityEngine.Input (Unity engine): nothing is pressed or touched unless a test sets it through
// SetKey / SetTouchCount (not Unity API); what is set holds until set again or the world is reset.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        private static int s_touchCount;

        public static int touchCount
        {
            get { return s_touchCount; }
        }

        public static bool GetKey(KeyCode key)
        {
            return s_held.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        // Presses or releases a key; mouse button n is KeyCode.Mouse0 + n.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                s_held.Add(key);
            }
            else
            {
                s_held.Remove(key);
            }
        }

        public static void SetTouchCount(int count)
        {
            s_touchCount = count;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Engine.ResetWorld += () =>
            {
                s_held.Clear();
                s_touchCount = 0;
            };
        }
    }
}
