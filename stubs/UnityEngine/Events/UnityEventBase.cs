// Stand-in for UnityEngine.Events.UnityEventBase (Unity engine): the runtime listener list; no persistent calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners are not serialized, so Instantiate gives a copy with none (readonly: the copier skips it).
        readonly List<Delegate> m_Calls = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            if (call != null) m_Calls.Add(call);
        }

        protected void RemoveCall(Delegate call)
        {
            m_Calls.RemoveAll(c => c.Equals(call));
        }

        // The calls as they are when Invoke starts: listeners added or removed meanwhile take effect next time.
        protected Delegate[] CallsSnapshot()
        {
            return m_Calls.ToArray();
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }
    }
}
