// The host's frame pump for the engine stand-in (Unity's player loop): not Unity API. One call of Frame()
// advances the world one frame; Reset() clears it. Other stand-ins hook in through the internal events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameTime = 1f / 60f;
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static event Action<float> PhysicsStep;
        internal static event Action<float, float> TweenStep;
        internal static event Action ResetWorld;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float s_fixedAccumulator;

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static void Unregister(GameObject go) { s_objects.Remove(go); }
        internal static List<GameObject> LiveObjects() { return s_objects.Where(go => !go.m_destroyed && !go.m_building).ToList(); }
        internal static void AddCoroutine(Coroutine c) { s_coroutines.Add(c); }
        internal static void ScheduleDestroy(Object obj, float at) { s_destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            return LiveObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.m_components.OfType<MonoBehaviour>()).ToList();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in ActiveBehaviours())
                if (!b.m_destroyed && b.enabled && b.m_started && b.gameObject.activeInHierarchy) Invoke(b, message);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Frame()
        {
            Time.s_frameCount++;
            Time.s_unscaledDeltaTime = FrameTime;
            // Unity takes each frame's length from the real clock; here every frame lasts exactly
            // FrameTime, scaled by timeScale.
            Time.s_deltaTime = FrameTime * Time.timeScale;
            Time.s_time += Time.s_deltaTime;

            foreach (MonoBehaviour b in ActiveBehaviours())
            {
                if (b.m_started || !b.m_awoken || !b.enabled || b.m_destroyed || !b.gameObject.activeInHierarchy) continue;
                b.m_started = true;
                object result = Invoke(b, "Start");
                if (result is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
            }

            s_fixedAccumulator += Time.s_deltaTime;
            while (Time.fixedDeltaTime > 0 && s_fixedAccumulator >= Time.fixedDeltaTime)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                Time.s_inFixedStep = true;
                try
                {
                    Each("FixedUpdate");
                    PhysicsStep?.Invoke(Time.fixedDeltaTime);
                }
                finally { Time.s_inFixedStep = false; }
            }

            Each("Update");
            RunCoroutines(false);
            Each("LateUpdate");
            TweenStep?.Invoke(Time.s_deltaTime, Time.s_unscaledDeltaTime);
            RunCoroutines(true);

            foreach (var pair in s_destroys.ToList())
            {
                if (pair.Value > Time.time) continue;
                s_destroys.Remove(pair);
                Object.DestroyImmediate(pair.Key);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            s_coroutines.RemoveAll(c => c.m_done);
            foreach (Coroutine c in s_coroutines.ToList())
            {
                if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy) { c.Stop(); continue; }
                if (c.Ready(endOfFrame)) c.Step();
            }
        }

        // Sends OnApplicationFocus / OnApplicationPause / OnApplicationQuit to every active behaviour.
        public static void ApplicationFocus(bool focus) { Broadcast("OnApplicationFocus", focus); }
        public static void ApplicationPause(bool pause) { Broadcast("OnApplicationPause", pause); }
        // On quit, as Unity does, the prefs are written.
        public static void ApplicationQuit() { Broadcast("OnApplicationQuit"); PlayerPrefs.Save(); }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in ActiveBehaviours()) if (!b.m_destroyed) Invoke(b, message, args);
        }

        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToList())
            {
                // Objects are only marked destroyed here, so no OnDisable or OnDestroy runs,
                // whereas Unity sends both when it destroys an object.
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            s_objects.Clear();
            s_coroutines.Clear();
            s_destroys.Clear();
            Exceptions.Clear();
            s_fixedAccumulator = 0f;
            FrameTime = 1f / 60f;
            Time.Reset();
            SceneManagement.SceneManager.Reset();
            ResetWorld?.Invoke();
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Exceptions.Add(e);
            Console.Out.WriteLine("Exception: " + e);
        }

        // Calls a message method by name on the behaviour, as Unity does: public or not, declared on the class
        // or a base class; a method that is missing is skipped. Exceptions are logged, not thrown.
        internal static object Invoke(MonoBehaviour target, string name, params object[] args)
        {
            Type type = target.GetType();
            var key = (type, name, args.Length);
            if (!s_methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length && !m.IsGenericMethod);
                s_methods[key] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(target, args); }
            catch (Exception e) { LogException(e); return null; }
        }
    }
}
