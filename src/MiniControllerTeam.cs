/*
 * Sets every button in Buttons interactable, or not, in a single call.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniControllerTeam : MonoBehaviour {

	public Button[] Buttons;

	public void Enable(){
		foreach(Button b in Buttons)
			b.interactable = true;
	}

	public void Disable(){
		foreach(Button b in Buttons)
			b.interactable = false;
	}
}
