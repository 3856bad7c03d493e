using System;

/// <summary>
/// Posting side of the game's event bus; the same bus as GlobalEvent.
/// </summary>
public static class Notification
{
    public static void Post(string eventName, params object[] args)
    {
        GlobalEvent.Invoke(eventName, args);
    }

    public static void RemoveListener(string eventName, Action<EventInfo> listener)
    {
        GlobalEvent.RemoveListener(eventName, listener);
    }
}
