/*
 * Runs a list of sequence actions one after another on this MonoBehaviour, each as a nested
 * coroutine, then raises m_eventOnComplete; RunningActionIndex is -1 while idle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SolneDex.SeqAction
{
    public class SequenceActionManager : MonoBehaviour
    {
        #region pulic

        public event Action m_eventOnComplete;

        public void AddAction(BaseSequenceAction action)
        {
            // Rejects an action already in the list or already initialized by any manager, with
            // only a log, so each action object can be added once.
            if (_actionList.Contains(action) == true || action.m_isInit)
            {
                Debug.LogError("error");
                return;
            }

            action.Init(this);
            _actionList.Add(action);
        }

        #endregion

        #region private

        List<BaseSequenceAction> _actionList = new List<BaseSequenceAction>();

        public int RunningActionIndex { get; protected set; }

        public BaseSequenceAction RunningAction
        {
            get
            {
                if(RunningActionIndex != -1)
                {
                    return _actionList[RunningActionIndex];
                }

                return null;
            }
        }

        void Awake()
        {
            Reset();
        }

        /// <summary>
        /// Also drops every m_eventOnComplete subscriber.
        /// </summary>
        public void Reset()
        {
            RunningActionIndex = -1;

            m_eventOnComplete = null;
            _actionList.Clear();
        }

        public void RunActions()
        {
            if (RunningActionIndex == -1)
            {
                this.StartCoroutine(this._runAction());
            }
        }

        IEnumerator _runAction()
        {
            // Count is read on each pass, so actions added during the run also execute; with an
            // empty list the event fires before RunActions returns.
            for (int i = 0; i < _actionList.Count; ++i)
            {
                RunningActionIndex = i;

                BaseSequenceAction action = _actionList[i];
                yield return this.StartCoroutine(action.RunWraper());
            }

            if(m_eventOnComplete != null)
            {
                m_eventOnComplete();
            }

            // Reset only after the event, so a handler that calls RunActions is ignored.
            RunningActionIndex = -1;

            yield break;
        }

        #endregion
    }

}
