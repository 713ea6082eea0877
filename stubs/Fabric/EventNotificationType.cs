// Stand-in for Fabric.EventNotificationType and Fabric.OnEventNotify (Tazman-Audio Fabric): callbacks of PostEventNotify.
using UnityEngine;

namespace Fabric
{
    public enum EventNotificationType
    {
        OnFinished
    }

    public delegate void OnEventNotify(EventNotificationType type, string eventName, object info, GameObject gameObject);
}
