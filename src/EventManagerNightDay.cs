/*
 * Static day/night events that any script can raise or subscribe to, with no instance needed. The
 * instance methods raise the same static events, so they can be called through a component
 * reference.
 */
using UnityEngine;

public class EventManagerNightDay : MonoBehaviour {

    public delegate void NightDayDelegate();

    public static event NightDayDelegate OnDay;
    public static event NightDayDelegate OnNight;

    public static void  OnDayChange()
    {
        // An event with no subscribers is null, and invoking it would throw, so raising is skipped
        // when nobody listens.
        if (OnDay != null)
        {
            OnDay();
        }
    }

    public static void OnNightChange()
    {
        if (OnNight != null)
        {
            OnNight();
        }
    }

    public void OnDayChangeNoStatic()
    {
        if (OnDay != null)
        {
            OnDay();
        }
    }

    public void OnNightChangeNoStatic()
    {
        if (OnNight != null)
        {
            OnNight();
        }
    }

}
