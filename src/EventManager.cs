/*
 * Keeps one multicast Action<bool> per event name in a static dictionary. Listeners are chained in
 * registration order, a listener added twice runs twice, and triggering a name that has no
 * listeners does nothing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Named events: TriggerEvent calls every listener registered for that name.
/// </summary>
public class EventManager
{
    static Dictionary<string, Action<bool>> listeners = new Dictionary<string, Action<bool>>();

    public static void StartListening(string eventName, Action<bool> listener)
    {
        listeners.TryGetValue(eventName, out Action<bool> current);
        listeners[eventName] = current + listener;
    }

    public static void TriggerEvent(string eventName, bool value)
    {
        if (listeners.TryGetValue(eventName, out Action<bool> listener))
        {
            listener?.Invoke(value);
        }
    }
}
