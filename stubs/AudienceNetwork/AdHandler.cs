// Stand-in for AudienceNetwork.AdHandler (Facebook Audience Network Unity SDK): the component that runs the ads'
// callbacks on the main thread, here in its next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    public class AdHandler : MonoBehaviour
    {
        private readonly List<Action> _queue = new List<Action>();

        public void executeOnMainThread(Action action)
        {
            _queue.Add(action);
        }

        void Update()
        {
            List<Action> due = new List<Action>(_queue);
            _queue.Clear();
            foreach (Action action in due)
            {
                action();
            }
        }
    }
}
