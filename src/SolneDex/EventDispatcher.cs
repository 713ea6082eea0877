using System;
using System.Collections.Generic;

namespace SolneDex
{
    /// <summary>
    /// Routes struct events to the handlers subscribed for their type. Handlers run in the order they
    /// subscribed; a handler may unsubscribe while the event is being delivered.
    /// </summary>
    public class EventDispatcher
    {
        public class EventChannel<T>
        {
            private readonly List<Action<T>> _handlers = new List<Action<T>>();

            public void Subscribe(Action<T> handler)
            {
                _handlers.Add(handler);
            }

            public void Unsubscribe(Action<T> handler)
            {
                _handlers.Remove(handler);
            }

            internal void Publish(T e)
            {
                foreach (Action<T> handler in _handlers.ToArray())
                {
                    handler(e);
                }
            }
        }

        private readonly Dictionary<Type, object> _channels = new Dictionary<Type, object>();

        public EventChannel<T> OnEvent<T>()
        {
            object channel;
            if (!_channels.TryGetValue(typeof(T), out channel))
            {
                channel = new EventChannel<T>();
                _channels.Add(typeof(T), channel);
            }
            return (EventChannel<T>)channel;
        }

        /// <summary>
        /// Delivers the event at once. The two flags are taken as the callers pass them; nothing in the
        /// game reads them.
        /// </summary>
        public void Publish<T>(T e, bool p1 = false, bool p2 = false)
        {
            OnEvent<T>().Publish(e);
        }
    }
}
