/*
 * Calls FlurryAndroid.endTimedEvent for "Minigame Play Time" once, when this component starts.
 */
using UnityEngine;

public class FlurryMingameEndTimeEvent : MonoBehaviour
{
	void Start()
	{
		FlurryAndroid.endTimedEvent("Minigame Play Time");
	}
}
