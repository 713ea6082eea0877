using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolneDex.Bubble.Tests
{
    // Shared set-up: every test starts from a cleared world (objects, time, in-memory prefs).
    public abstract partial class World : IDisposable
    {
        protected readonly StringWriter Log = new StringWriter();
        readonly TextWriter m_console = Console.Out;

        protected World()
        {
            Environment.SetEnvironmentVariable("BUBBLE_PREFS", null);
            Engine.Reset();
            Console.SetOut(Log);
        }

        public virtual void Dispose()
        {
            Console.SetOut(m_console);
            Engine.Reset();
        }

        protected static void Run(float seconds)
        {
            Engine.Frames(Mathf.CeilToInt(seconds / Engine.FrameTime));
        }

        protected static T Make<T>(string name = null, Transform parent = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        // The Fabric tree of the start scene: Audio/Music switches between the tracks, two sfx groups.
        protected static Fabric.SwitchComponent AudioTree()
        {
            var manager = Make<Fabric.FabricManager>("FabricManager");
            var root = new GameObject("Audio").transform;
            root.SetParent(manager.transform, false);
            var music = Make<Fabric.SwitchComponent>("Music", root);
            music.eventName = "Music";
            Make<Fabric.FabricComponentBase>("Music_GamePlay", music.transform);
            Make<Fabric.FabricComponentBase>("Music_Level", music.transform);
            Make<Fabric.GroupComponent>("PlaySceneSfx", root);
            Make<Fabric.GroupComponent>("DialogSfx", root);
            return music;
        }

        // Sets a private or serialized field, as the editor's files would.
        protected static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new ArgumentException(field);
        }

        protected static object Get(object target, string field)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (f != null) return f.GetValue(target);
            }
            throw new ArgumentException(field);
        }
    }
}
