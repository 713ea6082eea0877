// Stand-in for Unity's yield instructions and coroutine runner (Unity engine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_root;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal float m_waitUntil = float.MinValue;
        internal Coroutine m_waitFor;
        internal bool m_endOfFrame;
        internal int m_steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_root = routine;
            m_stack.Push(routine);
        }

        internal void Stop()
        {
            m_done = true;
            m_owner.m_coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (m_done || m_endOfFrame != endOfFrame) return false;
            if (m_waitFor != null && !m_waitFor.m_done) return false;
            if (Time.time < m_waitUntil) return false;
            return endOfFrame || m_steppedFrame != Time.frameCount;
        }

        // Runs the routine until it yields something to wait for, or ends.
        internal void Step()
        {
            m_steppedFrame = Time.frameCount;
            m_waitFor = null;
            m_endOfFrame = false;
            m_waitUntil = float.MinValue;
            while (!m_done)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Engine.LogException(e); Stop(); return; }
                if (m_done) return;
                if (!more)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds w) { m_waitUntil = Time.time + w.m_seconds; return; }
                if (current is WaitForEndOfFrame) { m_endOfFrame = true; return; }
                if (current is Coroutine c)
                {
                    if (c.m_done) continue;
                    m_waitFor = c;
                    return;
                }
                if (current is IEnumerator nested) { m_stack.Push(nested); continue; }
                // Any other yielded value, such as an AsyncOperation or a CustomYieldInstruction,
                // waits only until the next frame here, whereas Unity waits for it to finish.
                return;
            }
        }
    }
}
