// Stand-in for UnityEngine.Resources (Unity engine): TextAsset from the files of src/Resources copied next to the
// assembly (Resources/<path>.json|.txt|.bytes|.csv or no extension); Sprite -> a blank 1x1-unit placeholder named
// after the path's last part (null for a folder path). Repeated loads give the same object until the world is reset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] s_textExtensions = { ".json", ".txt", ".bytes", ".csv", "" };
        private static readonly Dictionary<(Type, string), Object> s_loaded = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            if (s_loaded.TryGetValue((systemTypeInstance, path), out Object cached) && cached != null)
            {
                return cached;
            }
            Object asset = null;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                asset = LoadText(path);
            }
            if (asset == null && systemTypeInstance == typeof(Sprite))
            {
                asset = BlankSprite(path);
            }
            if (asset != null)
            {
                s_loaded[(systemTypeInstance, path)] = asset;
            }
            return asset;
        }

        private static TextAsset LoadText(string path)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string ext in s_textExtensions)
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        private static Sprite BlankSprite(string path)
        {
            string name = Path.GetFileName(path);
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Texture2D texture = new Texture2D(100, 100) { name = name };
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100f);
            sprite.name = name;
            return sprite;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Engine.ResetWorld += s_loaded.Clear;
        }
    }
}
