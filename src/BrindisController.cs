/*
 * Runs a one-time character unlock screen. Start marks locked characters with black frames, and
 * each frame tap highlights that frame and shows the character's name, actios and bar. Confirm
 * unlocks the chosen locked character and records it in PPref. After two seconds the earlier
 * selection is restored and the next scene loads. Unlocked(i) and SelectCharacter map frame
 * indices 0 to 5 onto character names and change Character.Selected each time they are called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BrindisController : MonoBehaviour {

	public GoTo Goto;

	public GameObject BrindisGO;

	public Sprite FrameOff, FrameOn;
	public Image CharacterImage;
	public Image ActiosBar;
	public Text CharacterName,CharacterActios;
    public Image[] FrameImage;
    public GameObject[] BlackFrames;
	public Sprite[] CharacterImages;

    public Button DoneButton;

	bool _unlocked;
	string _previousCharacterSelected;

	// Use this for initialization
	void Start () {
		Goto.LevelDestination = PPref.BrindisFromScanCharacterScene ? "ScanCard" : "Battles";
		// Unlocked(i) changes Character.Selected as a side effect. The current selection is saved
		// here and restored in Close and in OnDestroy.
		_previousCharacterSelected = Character.Selected.Name;

        // Checks each frame index in turn. An index above 5 selects nothing, so it reads whichever
        // character was selected last.
        for (int i = 0; i < BlackFrames.Length; i++)
        {
            if (!Unlocked(i))
            {
                BlackFrames[i].SetActive(true);
            }
        }


	}

    public void FrameChanger(int frameNumber)
    {
        // Only the tapped frame gets FrameOn; every other frame gets FrameOff.
        for (int i = 0; i < FrameImage.Length; i++)
        {
            FrameImage[i].sprite = frameNumber == i ? FrameOn : FrameOff;
        }
        LoadCharacterInfo(frameNumber);
    }

    void LoadCharacterInfo(int frameNumber)
    {
        // The info panel starts hidden and is switched on by the first tap; later taps skip this
        // block.
        if (CharacterImage.enabled == false)
        {
            CharacterImage.enabled = true;
            CharacterActios.enabled = true;
            CharacterName.enabled = true;
            ActiosBar.enabled = true;
            DoneButton.gameObject.SetActive(true);

        }


        // Done can be pressed only for a character that is still locked. Unlocked also selects
        // frameNumber, so the lines below read that character.
        if (!Unlocked(frameNumber))
        {
            DoneButton.interactable = true;
        }else
        {
            DoneButton.interactable = false;
        }

        CharacterName.text = Character.Selected.TraducedName;
        // Frames 3 to 5 hold the second versions (TI2, AC2, MEL2), so their names get " 2".
        if (frameNumber > 2)
            CharacterName.text += " 2";

        CharacterActios.text = Character.Selected.Actios + " " + LanguageManager.GetText("actios");
        // CharacterImages must follow the frame order, because the frame index is used as the
        // sprite index.
        CharacterImage.sprite = CharacterImages[frameNumber];

        // Bar fill maps actios 25..45 onto 0..1; for example, 35 gives 0.5.
        DOTween.To(() => ActiosBar.fillAmount,
             value => ActiosBar.fillAmount = value,
             (float)Scale(Character.Selected.Actios, 25, 45, 0, 1), 1.5f).SetEase(Ease.OutBack);
    }

    bool Unlocked(int i)
    {
        SelectCharacter(i);
        return Character.Selected.Unlocked;
    }


    void SelectCharacter(int i)
    {
  
        switch (i)
        {
            case 0:
                Character.Select("MEL");
                break;
            case 1:
                Character.Select("AC");
                break;
            case 2:
                Character.Select("TI");
                break;
            case 3:
                Character.Select("TI2");
                break;
            case 4:
                Character.Select("AC2");
                break;
            case 5:
                Character.Select("MEL2");
                break;
            default:
                break;
        }
    }

    public void Confirm()
    {
        // Blocks a second Confirm once a character has been unlocked, so Close is never scheduled
        // twice.
        if (_unlocked)
            return;


        Debug.Log(Character.Selected.Name);

        Character.Selected.Unlocked = true;
        PPref.BrindisCharacter = Character.Selected.Name;

        // Unlocked(i) reselects every frame in turn, so after this loop Character.Selected is no
        // longer the confirmed character. Close restores the saved selection. Only the first
        // unlocked frame found starts Close, because _unlocked is still false at that point.
        for (int i = 0; i < BlackFrames.Length; i++)
        {
            if (Unlocked(i))
            {
                BlackFrames[i].SetActive(false);
                if (!_unlocked)
                    StartCoroutine(Close(2f));
                _unlocked = true;
                PPref.BrindisUsed = true;
            }
        }
    }

    IEnumerator Close(float timeToClose)
    {
        yield return new WaitForSeconds(timeToClose);
		Character.Select(_previousCharacterSelected);
		// Goes to "PrireraTeam" or "Battles", which differ from the GoTo destination set in Start
		// ("ScanCard" or "Battles").
		LoadLevel.Load(PPref.BrindisFromScanCharacterScene ? "PrireraTeam" : "Battles");
    }

    /// <summary>
    /// Leaving without Confirm, by GoTo or the back button, restores the earlier selection too.
    /// </summary>
    void OnDestroy()
    {
        Character.Select(_previousCharacterSelected);
    }

    /// <summary>
    /// Maps valueIn linearly from baseMin..baseMax onto limitMin..limitMax without clamping. Actios
    /// 50 on 25..45 gives 1.25. Equal base bounds divide by zero, which for doubles gives infinity
    /// or NaN instead of an exception.
    /// </summary>
    public static double Scale(double valueIn, double baseMin, double baseMax, double limitMin, double limitMax)
    {
        return ((limitMax - limitMin) * (valueIn - baseMin) / (baseMax - baseMin)) + limitMin;
    }

}
