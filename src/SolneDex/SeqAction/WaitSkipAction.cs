/*
 * A step with no update logic: it ends only when skipped or timed out.
 */
using UnityEngine;

namespace SolneDex.SeqAction
{
    public class WaitSkipAction : BaseSequenceAction
    {
        public override void Init(SequenceActionManager am)
        {
            base.Init(am);

            this.m_isSkipable = true;
        }
    }
}
