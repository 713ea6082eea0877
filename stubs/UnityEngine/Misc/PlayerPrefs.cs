// Stand-in for UnityEngine.PlayerPrefs (Unity engine): in memory; Save (and the quit) writes them as JSON to the file named by the
// environment variable BUBBLE_PREFS and they are read from it at first use (nothing on disk when it is unset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Dictionary<string, object> s_values;

        private static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("BUBBLE_PREFS");
                return string.IsNullOrEmpty(path) ? null : path;
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, object>();
                    string path = FilePath;
                    if (path != null && File.Exists(path))
                    {
                        Store store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store();
                        foreach (var kv in store.ints) s_values[kv.Key] = kv.Value;
                        foreach (var kv in store.floats) s_values[kv.Key] = kv.Value;
                        foreach (var kv in store.strings) s_values[kv.Key] = kv.Value;
                    }
                }
                return s_values;
            }
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void Save()
        {
            string path = FilePath;
            // When BUBBLE_PREFS is unset, Save writes nothing and the values live only in memory,
            // unlike Unity, which writes them to the platform's preference storage.
            if (path == null)
            {
                return;
            }
            Store store = new Store();
            foreach (var kv in Values)
            {
                switch (kv.Value)
                {
                    case int i: store.ints[kv.Key] = i; break;
                    case float f: store.floats[kv.Key] = f; break;
                    case string s: store.strings[kv.Key] = s; break;
                }
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            // A world reset drops the in-memory values, so keys set but not saved are lost and the
            // next access reloads the file; Unity keeps them in memory across scene loads.
            Engine.ResetWorld += () => s_values = null;
        }
    }
}
