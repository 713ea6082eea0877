using UnityEngine;

namespace SolneDex
{
    /// <summary>
    /// A service of the whole game, kept across scenes. The start creates the services, runs
    /// OnFinishPreSetup on all of them, then OnFinishSetup, and announces each on Events.
    /// </summary>
    public class SystemService : MonoBehaviour
    {
        private static EventDispatcher _events;

        public static EventDispatcher Events
        {
            get { return _events ?? (_events = new EventDispatcher()); }
            internal set { _events = value; }
        }

        public virtual void OnFinishPreSetup()
        {
        }

        public virtual void OnFinishSetup()
        {
        }
    }
}
