using UnityEngine;

namespace SolneDex
{
    /// <summary>
    /// A service of the whole game, kept across scenes. The start creates the services, runs
    /// OnFinishPreSetup on all of them, then OnFinishSetup, and announces each on Events.
    /// </summary>
    public class SystemService : MonoBehaviour
    {
        public static readonly EventDispatcher Events = new EventDispatcher();

        public virtual void OnFinishPreSetup()
        {
        }

        public virtual void OnFinishSetup()
        {
        }
    }
}
