// Stands in for the Flurry analytics plugin: records the session key, the logged events in order and the open timed events, and logs each call.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
    private static readonly List<string> events = new List<string>();
    private static readonly List<string> open = new List<string>();

    // Key of the last started session; null before any.
    public static string SessionKey { get; private set; }

    // Names passed to logEvent, in call order.
    public static IReadOnlyList<string> Events
    {
        get { return events; }
    }

    // Timed events logged and not yet ended, in start order.
    public static IReadOnlyList<string> OpenTimedEvents
    {
        get { return open; }
    }

    public static void onStartSession(string key, bool logging, bool crashReporting)
    {
        SessionKey = key;
        Debug.Log("Flurry session " + key);
    }

    public static void logEvent(string name)
    {
        logEvent(name, false);
    }

    public static void logEvent(string name, bool timed)
    {
        events.Add(name);
        if (timed && !open.Contains(name))
        {
            open.Add(name);
        }
        Debug.Log("Flurry event " + name + (timed ? " (timed)" : ""));
    }

    public static void endTimedEvent(string name)
    {
        open.Remove(name);
        Debug.Log("Flurry end " + name);
    }

    // Forgets the session and every event.
    public static void Reset()
    {
        SessionKey = null;
        events.Clear();
        open.Clear();
    }
}
