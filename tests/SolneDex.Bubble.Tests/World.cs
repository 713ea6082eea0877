// Set/Get of serialized fields, RegisterScenes, BuildAudio: the example's builders (linked from example/).
global using static Program;
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolneDex.Bubble.Tests
{
    // Shared set-up: every test starts from a cleared world (objects, time, in-memory prefs, no online config).
    public abstract partial class World : IDisposable
    {
        protected readonly StringWriter Log = new StringWriter();
        readonly TextWriter m_console = Console.Out;
        string m_prefs;

        protected World()
        {
            Environment.SetEnvironmentVariable("BUBBLE_PREFS", null);
            Environment.SetEnvironmentVariable("BUBBLE_ONLINE_CONFIG", null);
            Engine.Reset();
            Console.SetOut(Log);
        }

        public virtual void Dispose()
        {
            Console.SetOut(m_console);
            Engine.Reset();
            if (m_prefs != null) File.Delete(m_prefs);
        }

        // The prefs kept in a file, as the device keeps them across starts; deleted after the test.
        protected void PrefsFile()
        {
            m_prefs = Path.Combine(Path.GetTempPath(), "bubble-prefs-" + Guid.NewGuid() + ".json");
            Environment.SetEnvironmentVariable("BUBBLE_PREFS", m_prefs);
        }

        // Quits (the prefs are written) and clears the world, as starting the game again would.
        protected static void NewStart()
        {
            Engine.ApplicationQuit();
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
            return BuildAudio(null);
        }
    }
}
