// Part of the DOTween stand-in (not DOTween API): what WaitForCompletion returns; the coroutine runner resumes it
// each frame and the routine goes on once the tween has completed or been killed.
using System.Collections;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal sealed class WaitForTweenCompletion : YieldInstruction, IEnumerator
    {
        readonly Tween m_tween;

        internal WaitForTweenCompletion(Tween tween)
        {
            m_tween = tween;
        }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return m_tween != null && m_tween.active && !m_tween.complete;
        }

        public void Reset() { }
    }
}
