using System;
using System.Collections;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Runs coroutines as tasks on one kept object, so a task goes on whoever started it.
    /// </summary>
    public class TaskManager : MonoBehaviour
    {
        /// <summary>
        /// A coroutine with start and finish events. A task can be given a new coroutine and started
        /// again once it has finished.
        /// </summary>
        public class TaskState
        {
            private IEnumerator _coroutine;

            public event Action OnStartEvent;
            // The argument tells whether the task was stopped by hand.
            public event Action<bool> OnFinishedEvent;

            public bool Running { get; private set; }

            public TaskState(IEnumerator coroutine)
            {
                _coroutine = coroutine;
            }

            public void SetCoroutine(IEnumerator coroutine)
            {
                _coroutine = coroutine;
            }

            /// <summary>
            /// Ignored while the task runs.
            /// </summary>
            public void Start()
            {
                if (Running)
                    return;
                Running = true;
                if (OnStartEvent != null)
                    OnStartEvent();
                SingletonMonoBehavior<TaskManager>.Instance.StartCoroutine(CallWrapper());
            }

            private IEnumerator CallWrapper()
            {
                IEnumerator e = _coroutine;
                while (e != null && e.MoveNext())
                    yield return e.Current;
                Running = false;
                // Nothing stops a task by hand here: it ends when its coroutine does.
                if (OnFinishedEvent != null)
                    OnFinishedEvent(false);
            }
        }
    }
}
