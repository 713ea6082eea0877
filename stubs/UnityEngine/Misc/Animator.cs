// Stand-in for UnityEngine.Animator (Unity engine): one layer whose states last one second and do not loop;
// normalizedTime grows by Time.deltaTime every frame while the Animator is active and enabled, and keeps growing
// past 1. All states are alike, so only the time is held; reactivating the GameObject restarts it from 0.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The state is not copied by Instantiate: a copy starts from 0.
        [NonSerialized]
        private float m_time;
        [NonSerialized]
        private bool m_wasActive = true;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_time = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_time);
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Engine.TweenStep += (dt, unscaledDt) =>
            {
                foreach (GameObject go in Engine.LiveObjects())
                {
                    foreach (Animator a in go.GetComponents<Animator>())
                    {
                        bool active = go.activeInHierarchy;
                        if (active && !a.m_wasActive)
                        {
                            a.m_time = 0f;
                        }
                        a.m_wasActive = active;
                        if (active && a.enabled)
                        {
                            a.m_time += dt;
                        }
                    }
                }
            };
        }
    }
}
