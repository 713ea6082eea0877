using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// A service of one scene. Its scene hands it the shared dispatcher in Init, in InitPriority order
    /// (lowest first), then calls OnFinishSetup once every service is initialised.
    /// </summary>
    public class BaseGameService : MonoBehaviour
    {
        private EventDispatcher _dispatcher;

        public virtual int InitPriority
        {
            get { return 0; }
        }

        internal virtual void Init(EventDispatcher e)
        {
            _dispatcher = e;
        }

        public virtual void OnFinishSetup()
        {
        }

        public EventDispatcher.EventChannel<T> OnEvent<T>()
        {
            return _dispatcher.OnEvent<T>();
        }

        public void Publish<T>(T e, bool p1 = false, bool p2 = false)
        {
            _dispatcher.Publish(e, p1, p2);
        }
    }
}
