/*
 * Drives the character selection panel. On Start it disables the button and shows the lock image
 * for each of the six good characters that is still locked, and its public methods choose a
 * character or the demo and load the battle scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionPanelController : MonoBehaviour
{
    [HideInInspector] public bool Opened;

    public GameObject CharacterSelectionPanel;    //Panel containing the Character selection dialog
    public Canvas CharacterSelectionPanelCanvas;    //Canvas of the Character selection dialog
    public WorldManager WorldScript;
    public Text AllLockedsText;
    public Button[] CharactersButtons;
    public Image[] LocksImages;

    private int _lockedCount;
   
	/// <summary>
	/// Index order is ac, ac2, ti, ti2, mel, mel2, so both arrays need at least six entries in that
	/// order. Each check briefly switches the selected character and then restores it.
	/// </summary>
	private void Start () {
	    if (!Character.IsThisCharacterUnlocked("ac"))
        {
            Locked(0);
        }

        if (!Character.IsThisCharacterUnlocked("ac2"))
        {
            Locked(1);
        }

        if (!Character.IsThisCharacterUnlocked("ti"))
        {
            Locked(2);
        }

        if (!Character.IsThisCharacterUnlocked("ti2"))
        {
            Locked(3);
        }
         if (!Character.IsThisCharacterUnlocked("mel"))
        {
           Locked(4);
        }

        if (!Character.IsThisCharacterUnlocked("mel2"))
        {
            Locked(5);
        }



        // A count of six means every good character is locked.
        if (_lockedCount >= 6)
        {
            AllLockedsText.enabled = true;
        }
	}

    private void Locked(int i)
    {
        CharactersButtons[i].interactable = false;
        LocksImages[i].enabled = true;
        _lockedCount++;
    }

    public void LoadBattle(string characterName)
    {
        // Stores the normalized name under selected_character before the scene load starts.
        Character.Select(characterName);
        LoadLevel.Load("Battles3d");
    }

    public void PlayDemo()
    {
        Music.VolumeDown();
        PPref.ShowMeTheGame = true;
        LoadLevel.Load("Battles3d");
    }

    public void OpenClosePanel()
    {
        WorldScript.CloseAllPopupsHack(true);

        Opened = !Opened;
        CharacterSelectionPanel.SetActive(Opened);
        
        if (Opened)
        {
            // The increment and the decrement cancel, leaving sortingOrder at its previous value.
            CharacterSelectionPanelCanvas.sortingOrder++;
            CharacterSelectionPanelCanvas.sortingOrder--;
        }
    }
}
