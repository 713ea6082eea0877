// Stand-in for UnityEngine.Resources (Unity engine): TextAsset from the files of src/Resources copied next to the
// assembly (Resources/<path>.json); Sprite -> a blank 1x1-unit placeholder named after the path's last part
// (null for a folder path). Repeated loads give the same object until the world is reset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> s_loaded = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (path == null)
            {
                return null;
            }
            if (s_loaded.TryGetValue((typeof(T), path), out Object cached) && cached != null)
            {
                return (T)cached;
            }
            Object asset = null;
            if (typeof(T) == typeof(TextAsset))
            {
                asset = LoadText(path);
            }
            else if (typeof(T) == typeof(Sprite))
            {
                asset = BlankSprite(path);
            }
            if (asset != null)
            {
                s_loaded[(typeof(T), path)] = asset;
            }
            return asset as T;
        }

        private static TextAsset LoadText(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        private static Sprite BlankSprite(string path)
        {
            string name = Path.GetFileName(path);
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Sprite sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100f);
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
