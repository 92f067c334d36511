/*
 * When the pointer presses this object's Button, plays the back button sound from Resources at the
 * main camera, ignoring presses while the button is not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayBackButtonSound : MonoBehaviour, IPointerDownHandler {
	
	Button _button;
	
	void Start () {
		_button = GetComponent<Button>();
	}	
	
	public void OnPointerDown(PointerEventData eventData) {
		if(!_button.interactable)
			return;

		// The clip is loaded from Resources on every press.
		AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("Sounds/BackButtonSound"), Camera.main.transform.position);
	}
}
