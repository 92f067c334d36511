/*
 * Sets up the world map. Arriving without a card locks the map: raycasts, scrolling and buttons
 * are disabled, images are darkened, objects are swapped and the tutorial popup opens. The arrival
 * flag is cleared after use. The game-beaten check is read before anything else, and after one
 * second PPref.GameBeated is cleared if it was set. LockMap and UnlockMap only write a log
 * message.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NoCardWorldController : MonoBehaviour {

    public GameObject[] AppearNewObjects;
    public Button[] Buttons;
    public Color DarkColor;
    public GameObject[] DisappearNewObjects;

    public Image[] Images;

    public ScrollRect MapScrollRect;


    public Text TextC;

    public Image IslandMask;
    private readonly Color _whiteColor = new Color(1f,1f,1f,1f);

    public GameObject MalakticPopup;

    public Image[] FakeIslandImages;
    public Text[] FakeIslandTexts;
    public Button FakeButtonButton;

    public GameObject PopUpTutorial;

    public GameObject PopupWorld;

   

    public UnityEngine.UI.GraphicRaycaster MapCanvasRaycaster;
    public MapCharacterPanelController CharacterStatus;
    IEnumerator Start () {

        bool finished = false;

        // Both conditions must hold, and they are read before the one-second wait.
        if(Character.Selected.Finished &&  PPref.GameBeated)
        {
            finished = true;
        }

        if (PPref.ComingWorldWithNoCard)
        {
            MapCanvasRaycaster.enabled = false;
            // Stops the character status panel from taking input while the tutorial is shown.
            CharacterStatus.NoInteractable = true;
            PopUpTutorial.SetActive(true);

            TextC.color = DarkColor;

            MapScrollRect.enabled = false;

            for (int i = 0; i < AppearNewObjects.Length; i++)
            {
                AppearNewObjects[i].SetActive(true);
            }

            for (int i = 0; i < DisappearNewObjects.Length; i++)
            {
                DisappearNewObjects[i].SetActive(false);
            }

            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].interactable = false;
            }

            for (int i = 0; i < Images.Length; i++)
            {
                Images[i].color = DarkColor;
            }

            // Clears the flag so the map opens normally on later visits.
            PPref.ComingWorldWithNoCard = false;
        }

		yield return new WaitForSeconds(1f);

        if (finished == true)
            PPref.GameBeated = false;
	}

	public void LockMap()
	{
        Debug.Log("<color=red> MALAKTIC LOCK MAP POPUP COMMENTED!</color>");
    }

    public void UnlockMap()
    {
        Debug.Log("<color=red> MALAKTIC LOCK MAP POPUP COMMENTED!</color>");
    }
	
}
