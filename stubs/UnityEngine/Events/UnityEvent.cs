// Stand-in for UnityEngine.Events.UnityEvent (Unity engine): a zero-argument event with runtime listeners; no
// persistent calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        // Runtime listeners are not serialized, so Instantiate gives a copy with none (readonly: the copier skips it).
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call != null) m_Calls.Add(call);
        }

        // The calls as they are when Invoke starts: listeners added meanwhile take effect next time.
        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }
}
