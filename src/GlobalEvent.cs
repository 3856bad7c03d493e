/*
 * Keeps one multicast delegate per event name. Invoke wraps its arguments in one EventInfo, and
 * each listener of that name receives it in the order the listeners were added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The game-wide event bus, by event name.
/// </summary>
public static class GlobalEvent
{
    private static readonly Dictionary<string, Action<EventInfo>> listeners = new Dictionary<string, Action<EventInfo>>();

    public static void AddListener(string eventName, Action<EventInfo> listener)
    {
        Action<EventInfo> current;
        listeners.TryGetValue(eventName, out current);
        // A missing name leaves current null, and null plus listener is just the listener. Adding
        // the same listener twice makes it run twice.
        listeners[eventName] = current + listener;
    }

    public static void RemoveListener(string eventName, Action<EventInfo> listener)
    {
        Action<EventInfo> current;
        if (listeners.TryGetValue(eventName, out current))
        {
            // Delegate removal drops the last added copy of the listener. Removing the last
            // listener leaves a null entry, which Invoke skips.
            listeners[eventName] = current - listener;
        }
    }

    public static void Invoke(string eventName, params object[] args)
    {
        Action<EventInfo> current;
        if (listeners.TryGetValue(eventName, out current) && current != null)
        {
            current(new EventInfo(args));
        }
    }
}
