/*
 * Drives a character pick screen. Activate shows one team's buttons and title, Show reveals a
 * chosen character and points AnimController at its Animator, HideAll deactivates every character,
 * and Reset restores the title and scan objects without touching characters.
 */
using UnityEngine;

public class JokerCard : MonoBehaviour {
    public GameObject MainTitle;
    public GameObject PrireraTitle;
    public GameObject VillainsTitle;
    public GameObject Description;

    public CharacterAnimationsScanController AnimController;

    public GameObject PrireraButtons;
    public GameObject VillainsButtons;

    public GameObject[] Characters;

    public Animator AcAnimator;

    public GameObject ScanGo;

    /// <summary>
    /// Only the exact, case-sensitive "prirera" picks that team. Any other value, null included,
    /// gets the villains UI.
    /// </summary>
    public void Activate(string team) {
        if (team == "prirera") {
            PrireraButtons.SetActive(true);
            PrireraTitle.SetActive(true);
        }
        else {
            VillainsButtons.SetActive(true);
            VillainsTitle.SetActive(true);
        }
        MainTitle.SetActive(false);
        Description.SetActive(true);
    }

    /// <summary>
    /// Also a Unity editor message, so the editor can call it when the component is reset.
    /// </summary>
    public void Reset() {
		Debug.Log ("RESET!");
        MainTitle.SetActive(true);
        ScanGo.SetActive(true);
        PrireraTitle.SetActive(false);
        VillainsTitle.SetActive(false);
        VillainsButtons.SetActive(false);
        PrireraButtons.SetActive(false);
        Description.SetActive(false);
    }

    public void Show(GameObject character) {
        // Only the exact name "Ac1 - With Weapon" uses the AcAnimator field; any other character
        // supplies its own Animator, or null if it has none.
        if (character.name != "Ac1 - With Weapon") {
            Animator animation = character.GetComponent<Animator>();
            AnimController.Anim = animation;
        }
        else {
            AnimController.Anim = AcAnimator;
        }
        // Anim is assigned first so EnableButtons works with the new character.
        AnimController.EnableButtons();
        
        character.SetActive(true);
        ScanGo.SetActive(false);
        PrireraButtons.SetActive(false);
        VillainsButtons.SetActive(false);
        
    }

    public void HideAll() {
        foreach (GameObject target in Characters) {
            target.SetActive(false);
        }
    }
}
