// Host helper for the SDK stand-ins (not Unity API): an outside SDK answers later, so its callbacks are queued
// here and run in the next frame (after LateUpdate); the queue is cleared with the world.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class NextFrame
    {
        static readonly List<KeyValuePair<int, Action>> s_pending = new List<KeyValuePair<int, Action>>();

        [ModuleInitializer]
        internal static void Hook()
        {
            Engine.TweenStep += (delta, unscaled) => Run();
            Engine.ResetWorld += () => s_pending.Clear();
        }

        internal static void Post(Action callback)
        {
            s_pending.Add(new KeyValuePair<int, Action>(Time.frameCount, callback));
        }

        static void Run()
        {
            List<KeyValuePair<int, Action>> due = s_pending.FindAll(p => p.Key < Time.frameCount);
            s_pending.RemoveAll(p => p.Key < Time.frameCount);
            foreach (KeyValuePair<int, Action> p in due)
            {
                try { p.Value(); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }
    }
}
