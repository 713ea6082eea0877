/*
 * Defines one step of a timed sequence: a manager calls Init, then runs RunWraper as a coroutine,
 * which raises the start event, calls OnUpdate each frame until the step completes, is skipped or
 * times out, honors a minimum duration, and raises the complete event. Subclasses set m_isComplete
 * when their work ends and must call the base OnStart and OnComplete to keep the events firing.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SolneDex.SeqAction
{
    public abstract class BaseSequenceAction
    {
        public bool m_isComplete { get; protected set; }

        public bool m_isInit { get; protected set; }
        public bool m_isSkipable { get; set; }

        protected bool _isSkipRequest;

        /// <summary>
        /// Writes are ignored while m_isSkipable is false, so a request made then is lost rather
        /// than saved; a skip ends the loop without setting m_isComplete, yet OnComplete still
        /// runs.
        /// </summary>
        public bool IsSkipRequest
        {
            get { return _isSkipRequest; }
            set
            {
                if (m_isSkipable)
                {
                    _isSkipRequest = value;
                }
            }
        }

        public float m_timeOutDuration { get; set; } // when bigger then 0, action will in effect this value and finish the action, set 0 will not do any thing

        public float m_elapsedTime { get; protected set; }

        public SequenceActionManager m_actionManager { get; protected set; }

        #region event

        public event Action m_eventOnStart;
        public event Action m_eventOnComplete;

        #endregion

        #region public

        /// <summary>
        /// Resets timeout, elapsed time and skip state and makes the action skippable, so values
        /// such as m_timeOutDuration must be set after the manager's AddAction or they are cleared.
        /// </summary>
        public virtual void Init(SequenceActionManager am)
        {
            m_actionManager = am;

            m_isInit = true;
            _isSkipRequest = false;
            m_timeOutDuration = 0;
            m_elapsedTime = 0;
            m_isSkipable = true;
        }

        #endregion

        #region

        protected virtual void OnStart()
        {
            if (m_eventOnStart != null) {
                m_eventOnStart();
            }
        }

        protected virtual void OnUpdate(float dt)
        {

        }

        protected virtual void OnComplete()
        {
            if (m_eventOnComplete != null) {
                m_eventOnComplete();
            }
        }

        #endregion

        #region iterator

        public IEnumerator RunWraper()
        {
            OnStart();

            while (!m_isComplete && !IsSkipRequest)
            {
                OnUpdate(Time.deltaTime);
                m_elapsedTime += Time.deltaTime;

                // Example with m_timeOutDuration 2: an action still running after 2 seconds is
                // forced complete, while one that finishes at 0.5 seconds waits the remaining 1.5
                // seconds below.
                if (m_timeOutDuration != 0 && m_elapsedTime > m_timeOutDuration)
                {
                    m_isComplete = true;
                    break;
                }
                yield return null;
            }

            // fixed if the action complete before the minimum time out duration reach, wait to till fixed time over
            if (!IsSkipRequest && (m_timeOutDuration > 0 && m_elapsedTime < m_timeOutDuration))
            {
                yield return new WaitForSeconds(m_timeOutDuration - m_elapsedTime);
            }

            OnComplete();
            yield break;
        }

        #endregion
    }
}
