// Stand-in for UnityEngine.SceneManagement (Unity engine): a scene is built by the builder that the host
// registered for its name (Unity would read the scene file). Loading destroys the objects of the current scene
// (not those kept by DontDestroyOnLoad) and builds the new one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        static Scene s_active;

        public static void RegisterScene(string name, Action build) { s_builders[name] = build; }

        public static Scene GetActiveScene() { return s_active; }

        public static void LoadScene(string sceneName)
        {
            if (!s_builders.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in Engine.LiveObjects().Where(g => g.transform.parent == null && !g.m_keep))
                Object.DestroyImmediate(go);
            s_active = new Scene { name = sceneName };
            build();
        }

        internal static void Reset()
        {
            s_builders.Clear();
            s_active = new Scene();
        }
    }
}
