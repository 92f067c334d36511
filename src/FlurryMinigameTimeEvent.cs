/*
 * Logs "Minigame Play Time" with flag true on start; FlurryMingameEndTimeEvent ends the same-named
 * event.
 */
using UnityEngine;

public class FlurryMinigameTimeEvent : MonoBehaviour
{
	void Start()
	{
		FlurryAndroid.logEvent("Minigame Play Time", true);
	}
}
