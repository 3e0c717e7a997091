/*
 * Keeps one multicast delegate per event id in a static dictionary. Registering chains a callback
 * onto it, and posting calls each chained callback in registration order with param. Nothing
 * removes listeners, so they outlast scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorroTec
{
    public enum EventID
    {
        OnClickTouchScreen
    }

    /// <summary>
    /// Hands each posted event to the listeners registered for its id.
    /// </summary>
    public static class EventDispatcher
    {
        static readonly Dictionary<EventID, Action<object>> listeners = new Dictionary<EventID, Action<object>>();

        public static void RegisterListener(EventID eventID, Action<object> callback)
        {
            // When the id is absent, registered stays null, and null + callback is the callback
            // alone.
            listeners.TryGetValue(eventID, out var registered);
            listeners[eventID] = registered + callback;
        }

        public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param = null)
        {
            if (listeners.TryGetValue(eventID, out var callback))
            {
                callback(param);
            }
        }
    }
}
