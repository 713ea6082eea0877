// Stand-in for Fabric.EventManager (Tazman-Audio Fabric): takes posted events, records them and drives the listening components; no sound.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Fabric
{
    public class EventManager : MonoBehaviour
    {
        public struct PostedEvent
        {
            public string Name;
            public EventAction Action;
            public object Parameter;

            public override string ToString()
            {
                return Parameter == null ? Name + " " + Action : Name + " " + Action + " " + Parameter;
            }
        }

        class PendingNotify
        {
            public float remaining;
            public string eventName;
            public GameObject gameObject;
            public OnEventNotify callback;
        }

        // A notified event reports OnFinished after this many seconds (unscaled, as audio ignores timeScale).
        internal const float SoundLength = 1f;

        public static readonly List<PostedEvent> PostedEvents = new List<PostedEvent>();
        static readonly List<PendingNotify> s_pending = new List<PendingNotify>();
        static EventManager s_instance;

        public static EventManager Instance
        {
            get
            {
                if (s_instance == null) s_instance = FindObjectOfType<EventManager>();
                if (s_instance == null) s_instance = new GameObject("EventManager").AddComponent<EventManager>();
                return s_instance;
            }
        }

        void Awake()
        {
            if (s_instance == null) s_instance = this;
        }

        public bool PostEvent(string eventName, GameObject parentGameObject)
        {
            return PostEvent(eventName, EventAction.PlaySound, null, parentGameObject);
        }

        public bool PostEvent(string eventName, EventAction eventAction, GameObject parentGameObject)
        {
            return PostEvent(eventName, eventAction, null, parentGameObject);
        }

        public bool PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
        {
            PostedEvents.Add(new PostedEvent { Name = eventName, Action = eventAction, Parameter = parameter });
            bool handled = false;
            // Components are matched by eventName across the whole scene, and parentGameObject
            // plays no part here, whereas Fabric plays the event's sound on that object.
            foreach (FabricComponentBase c in FindObjectsOfType<FabricComponentBase>())
            {
                if (c.eventName != eventName) continue;
                handled = true;
                // Only PlaySound and SetSwitch reach the components in this stub. Other actions,
                // such as StopSound, are recorded and count as handled but change nothing, unlike
                // in Fabric, which applies them.
                switch (eventAction)
                {
                    case EventAction.PlaySound: c.Play(); break;
                    case EventAction.SetSwitch:
                        if (c is SwitchComponent s) s.SetSwitch(parameter as string);
                        break;
                }
            }
            return handled;
        }

        public bool PostEventNotify(string eventName, GameObject parentGameObject, OnEventNotify notifyCallback)
        {
            bool handled = PostEvent(eventName, EventAction.PlaySound, null, parentGameObject);
            if (notifyCallback != null)
                s_pending.Add(new PendingNotify { remaining = SoundLength, eventName = eventName, gameObject = parentGameObject, callback = notifyCallback });
            return handled;
        }

        [ModuleInitializer]
        internal static void Hook()
        {
            Engine.TweenStep += Step;
            Engine.ResetWorld += Clear;
        }

        static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (PendingNotify p in s_pending.ToArray())
            {
                p.remaining -= unscaledDeltaTime;
                if (p.remaining > 1e-4f) continue;
                s_pending.Remove(p);
                try { p.callback(EventNotificationType.OnFinished, p.eventName, null, p.gameObject); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        static void Clear()
        {
            PostedEvents.Clear();
            s_pending.Clear();
            s_instance = null;
        }
    }
}
