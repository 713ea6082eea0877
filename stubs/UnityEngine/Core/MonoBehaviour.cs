// Stand-in for UnityEngine.MonoBehaviour (Unity engine): lifecycle messages and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        internal void Activate()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Engine.Invoke(this, "Awake");
                if (m_destroyed || !gameObject.activeInHierarchy) return;
            }
            if (enabled) Engine.Invoke(this, "OnEnable");
        }

        internal void Deactivate()
        {
            if (m_awoken && enabled) Engine.Invoke(this, "OnDisable");
            StopAllCoroutines();
        }

        internal void Teardown(bool active)
        {
            if (m_destroyed) return;
            if (active) Deactivate();
            StopAllCoroutines();
            if (m_awoken) Engine.Invoke(this, "OnDestroy");
            m_destroyed = true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            m_coroutines.Add(c);
            Engine.AddCoroutine(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in m_coroutines.Where(c => c.m_root == routine).ToList()) c.Stop();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_coroutines.ToList()) c.Stop();
        }
    }
}
