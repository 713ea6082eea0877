/*
 * Subscribes a handler for a private struct event in Start, then publishes 200 such events through
 * the same dispatcher on every frame.
 */
using UnityEngine;
using SolneDex;

public class TestEventDispatch : MonoBehaviour
{
    private EventDispatcher dispatcher = new EventDispatcher();

    private struct DumpyEvent
    {
        public string name;
    }

    void Start()
    {
        dispatcher.OnEvent<DumpyEvent>().Subscribe(OnReceiveEvent);
    }

    private void OnReceiveEvent(DumpyEvent e)
    {
    }

    private void SendEvent()
    {
        DumpyEvent e;
        e.name = string.Empty;

        dispatcher.Publish(e, false, false);
    }
    
    void Update()
    {
        var i = 200;
        // Post-decrement runs the body 200 times, with i going from 200 down to 1.
        while (i-- > 0)
        {
            SendEvent();
        }
    }
}
