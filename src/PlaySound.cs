/*
 * When the pointer goes down on this object, plays SoundToPlay at the main camera's position,
 * skipping presses while the Button is not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlaySound : MonoBehaviour, IPointerDownHandler {
	public AudioClip SoundToPlay;
	
	Button _button;
	
	void Start () {
		_button = GetComponent<Button>();
	}	
	
	public void OnPointerDown(PointerEventData eventData) {
		if(!_button.interactable)
			return;

		// PlayClipAtPoint uses its own temporary source, so the sound keeps playing after this
		// object is gone.
		AudioSource.PlayClipAtPoint(SoundToPlay, Camera.main.transform.position);
	}
}
