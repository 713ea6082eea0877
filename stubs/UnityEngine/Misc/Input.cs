// Stand-in for UnityEngine.Input (Unity engine): nothing is pressed or touched unless a test sets it through the
// Set* methods (not Unity API); touches stay as set until the next SetTouches. A key or button pressed (released) by a
// setter reads as Down (Up) until the end of the next frame. As on a device, touches also drive mouse button 0 and
// mousePosition (simulateMouseWithTouches).
// Everything is cleared when the world is reset.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
        private static readonly List<Touch> s_touches = new List<Touch>();
        private static Vector3 s_mousePosition;

        public static bool simulateMouseWithTouches { get; set; } = true;

        public static int touchCount
        {
            get { return s_touches.Count; }
        }

        public static Touch[] touches
        {
            get { return s_touches.ToArray(); }
        }

        public static Vector3 mousePosition
        {
            get
            {
                if (simulateMouseWithTouches && s_touches.Count > 0)
                {
                    Vector2 p = s_touches[0].position;
                    return new Vector3(p.x, p.y, 0f);
                }
                return s_mousePosition;
            }
        }

        public static Touch GetTouch(int index)
        {
            return s_touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return s_held.Contains(key) || (key == KeyCode.Mouse0 && TouchMouse(t => t != TouchPhase.Ended && t != TouchPhase.Canceled));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key) || (key == KeyCode.Mouse0 && TouchMouse(t => t == TouchPhase.Began));
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_up.Contains(key) || (key == KeyCode.Mouse0 && TouchMouse(t => t == TouchPhase.Ended || t == TouchPhase.Canceled));
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && s_held.Add(key))
            {
                s_down.Add(key);
            }
            else if (!pressed && s_held.Remove(key))
            {
                s_up.Add(key);
            }
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            SetKey(KeyCode.Mouse0 + button, pressed);
        }

        public static void SetMousePosition(Vector3 position)
        {
            s_mousePosition = position;
        }

        public static void SetTouches(params Touch[] touches)
        {
            s_touches.Clear();
            s_touches.AddRange(touches ?? new Touch[0]);
        }

        private static bool TouchMouse(System.Func<TouchPhase, bool> phase)
        {
            return simulateMouseWithTouches && s_touches.Count > 0 && phase(s_touches[0].phase);
        }

        private static void Clear()
        {
            s_held.Clear();
            s_down.Clear();
            s_up.Clear();
            s_touches.Clear();
            s_mousePosition = default;
            simulateMouseWithTouches = true;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Engine.TweenStep += (dt, unscaledDt) =>
            {
                s_down.Clear();
                s_up.Clear();
            };
            Engine.ResetWorld += Clear;
        }
    }
}
