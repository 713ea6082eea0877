// Stand-in for UnityEngine.Animator (Unity engine): one layer whose states last one second and do not loop;
// normalizedTime grows by Time.deltaTime * speed every frame while the Animator is active and enabled, and keeps
// growing past 1. The default state has no name; reactivating the GameObject restarts it from 0.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private static readonly HashSet<Animator> s_live = new HashSet<Animator>(ReferenceEqualityComparer.Instance);

        // The state is not copied by Instantiate: a copy starts in the default state.
        [System.NonSerialized]
        private string m_state;
        [System.NonSerialized]
        private float m_time;
        [System.NonSerialized]
        private bool m_wasActive = true;

        public Animator()
        {
            s_live.Add(this);
        }

        public float speed { get; set; } = 1f;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            s_live.Add(this);
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (stateName != m_state)
                {
                    m_time = 0f;
                }
            }
            else
            {
                m_time = normalizedTime;
            }
            m_state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            s_live.Add(this);
            return new AnimatorStateInfo(m_state, m_time, speed);
        }

        private static void Step(float dt, float unscaledDt)
        {
            List<Animator> dead = null;
            foreach (Animator a in s_live)
            {
                if (a == null)
                {
                    (dead ??= new List<Animator>()).Add(a);
                    continue;
                }
                bool active = a.gameObject.activeInHierarchy;
                if (active && !a.m_wasActive)
                {
                    a.m_state = null;
                    a.m_time = 0f;
                }
                a.m_wasActive = active;
                if (active && a.enabled)
                {
                    a.m_time += dt * a.speed;
                }
            }
            if (dead != null)
            {
                foreach (Animator a in dead)
                {
                    s_live.Remove(a);
                }
            }
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Engine.TweenStep += Step;
            Engine.ResetWorld += s_live.Clear;
        }
    }
}
