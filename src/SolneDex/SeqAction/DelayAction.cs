/*
 * Completes after m_delay seconds of frame time, consuming m_delay; zero or less completes on the
 * first update.
 */
using UnityEngine;

namespace SolneDex.SeqAction{
    public class DelayAction : BaseSequenceAction {
        public float m_delay;
        
        protected override void OnUpdate(float dt) {
            m_delay -= dt;
            if (m_delay <= 0)
            {
                m_isComplete = true;
            }
        }
    }
}
