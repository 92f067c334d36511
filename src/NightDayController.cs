/*
 * Switches between day and night lights and updates the two buttons' sprites, but only when the
 * selected character has night mode unlocked. While enabled it listens to the EventManagerNightDay
 * day and night events, which the D and N keys raise. On enable it asks for day mode and, if night
 * is locked, disables the night button and shows the locked sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class NightDayController : MonoBehaviour {

	public bool NightModeUnlocked;

	public GameObject DayLight;
	public GameObject NightLight;

	public Button DayButton;
	public Button NightButton;

	public Sprite DayDesactivated;
	public Sprite DayActivated;
	public Sprite NightDesactivated;
	public Sprite NightActivated;
	public Sprite NightLocked;

	public static bool Play;

	public void NightMode(){
		// Both modes return early when night is locked, leaving lights and sprites unchanged.
		if(!Character.Selected.NightModeUnlocked)
			return;
		Debug.Log("NAME: " + this.gameObject.name);
		NightButton.image.sprite = NightActivated;
		DayButton.image.sprite = DayDesactivated;

		DayLight.SetActive(false);
		NightLight.SetActive(true);
	}

	public void DayMode(){
		if(!Character.Selected.NightModeUnlocked)
			return;

		NightButton.image.sprite = NightDesactivated;
		DayButton.image.sprite = DayActivated;

		DayLight.SetActive(true);
		NightLight.SetActive(false);
	}

	void OnEnable(){
		DayMode();

		// When locked, DayButton's interactable state is left as it was.
		if(!Character.Selected.NightModeUnlocked){
			NightButton.interactable = false;
			NightButton.image.sprite = NightLocked;
		} else {
			DayButton.interactable = true;
			NightButton.interactable = true;
		}

		// Subscribing here and unsubscribing in OnDisable stops the handlers from firing while the
		// object is disabled and prevents duplicate subscriptions when it is re-enabled.
		EventManagerNightDay.OnDay += DayMode;
		EventManagerNightDay.OnNight += NightMode;
	}

	void OnDisable(){
		EventManagerNightDay.OnDay -= DayMode;
		EventManagerNightDay.OnNight -= NightMode;
	}

	public void Update(){
		if(Input.GetKeyDown(KeyCode.D)){
			EventManagerNightDay.OnDayChange();
		} else if(Input.GetKeyDown(KeyCode.N)){
			EventManagerNightDay.OnNightChange();
		}
	}
}
