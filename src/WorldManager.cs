/*
 * Drives a horizontally scrolling world map with six character markers: it places each marker on
 * its map stop, fans out markers that share a stop, pans the map to a chosen character and loads
 * battle scenes. Start places markers through InitialUpdate before MultipleCharacters reads their
 * positions, then derives the map's right-hand pan limit from the screen aspect. Expand and
 * ContractAll share the per-character opened flags and the _expanding lock, which Expanding clears
 * after the 0.7 s tweens. Map moves freeze scrolling, and ReactiveScroll, run when a tween
 * completes, restores it and clears _moving. ShowButtons and HideButtons fade a pair of popup
 * buttons in and out, with the Hide coroutine deactivating them afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WorldManager : MonoBehaviour
{
    /// <summary>
    /// Groups the parts of one popup button that ShowButtons and HideButtons fade, slide and enable
    /// together.
    /// </summary>
    [Serializable]
    public class Buttons
    {
        public RectTransform Trans;
		public UnityEngine.UI.Button Btn;
		public Image BG;
        public Image Button;
        public Text Text;
    }

    /// <summary>
    /// Duration of every fade and slide of the popup buttons, and also the delay Hide waits before
    /// deactivating them, so both stay in step.
    /// </summary>
    public float EffectButtonTime = 0.7f;
    public GameObject UnlockCharacterPopup;

    public Canvas[] FixCanvases;
    public GameObject[] Popups;
    public CharacterSelectionPanelController CharacterSelectionPanelCon;
    /// <summary>
    /// Map markers for the six characters; the index order 0 AC, 1 AC2, 2 TI, 3 TI2, 4 MEL, 5 MEL2
    /// is the one used by Locks, LocksPanel, _values and every switch on a character index in this
    /// class.
    /// </summary>
    public RectTransform AC;
    public RectTransform AC2;
    public RectTransform MEL;
    public RectTransform MEL2;
    public NoCardWorldController MalakticScript;
    public RectTransform Map;
    /// <summary>
    /// Map stops; a character's MapPosition indexes this array, so each MapPosition must be below
    /// Positions.Length.
    /// </summary>
    public RectTransform[] Positions;
    public ScrollRect Scroll;
    public RectTransform TI;
    public RectTransform TI2;
    private float _aspect;
    /// <summary>
    /// Leftmost anchored x the map is panned to for the far stops or a finished character; set once
    /// in Start from the aspect ratio.
    /// </summary>
    private float _limitXMapPosition;
    public GameObject[] Locks;
    public GameObject[] LocksPanel;
    public WorldManager.Buttons ButtonAR;
    public WorldManager.Buttons Button3D;
    public Image PopupButtonsBG;
    public Image PopupButtonsBG2;
    public Text PopupButtonsText;
    /// <summary>
    /// Per map stop, how many characters MultipleCharacters has counted there so far.
    /// </summary>
    private Dictionary<int, int> _dictionary_MapPosition_ListPosition;
    /// <summary>
    /// Character index to the map stop it stands on.
    /// </summary>
    private Dictionary<int, int> _dictionary_CharacterID_Group;
    /// <summary>
    /// Character index to whether Expand has fanned it out; ContractAll sets it back to false.
    /// </summary>
    private Dictionary<int, bool> _dictionary_CharacterID_Opened;
    /// <summary>
    /// True from the start of a reset or step move until ReactiveScroll runs, so ResetCharacter and
    /// MovePosition ignore calls in between.
    /// </summary>
    private bool _moving;
    private RectTransform _target;

    private DBCards db;

    /// <summary>
    /// _values holds each character's map stop by character index; _valuesCheck holds each distinct
    /// stop once.
    /// </summary>
    private List<int> _valuesCheck;
    private List<int> _values;
    /// <summary>
    /// True for 0.7 s after a fan-out or contract starts, so Expand and ContractAll ignore clicks
    /// while marker tweens run.
    /// </summary>
    private bool _expanding;
    private bool _buttonsShowed;
    private static Dictionary<string, int> ip;

    private void Awake()
    {
        PPref.Tutorial_FirstTime = true;
    }

    private void Start()
    {
        Music.VolumeUp();

        Character.AC.Unlocked = true;
        Character.AC2.Unlocked = true;
        Character.TI.Unlocked = true;
        Character.TI2.Unlocked = true;
        Character.MEL.Unlocked = true;
        Character.MEL2.Unlocked = true;

        PPref.Batallas3D = false;
        PPref.Tutorial_ComingFormMap = false;
        PPref.ScanCardFromWorld = true;

        // A lock icon and panel are shown only for a character that is still locked; indices
        // follow the marker order.
        if(!Character.AC.Unlocked)
        {
            Locks[0].SetActive(true);
            LocksPanel[0].SetActive(true);
        }
        if(!Character.AC2.Unlocked)
        {
            Locks[1].SetActive(true);
            LocksPanel[1].SetActive(true);
        }
        if(!Character.TI.Unlocked)
        {
            Locks[2].SetActive(true);
            LocksPanel[2].SetActive(true);
        }
        if(!Character.TI2.Unlocked)
        {
            Locks[3].SetActive(true);
            LocksPanel[3].SetActive(true);
        }
        if (!Character.MEL.Unlocked)
        {
            Locks[4].SetActive(true);
            LocksPanel[4].SetActive(true);
        }
        if (!Character.MEL2.Unlocked)
        {
            Locks[5].SetActive(true);
            LocksPanel[5].SetActive(true);
        }

        db = new DBCards();

        // InitialUpdate must run first, because MultipleCharacters offsets markers from their
        // current anchored positions.
        InitialUpdate();
        MultipleCharacters();

        // Example: 1920 by 1080 gives about 1.78, which passes every test below, so the last one
        // wins and the limit is -5269.657; 1024 by 768 gives about 1.33 and stops at -5951.244.
        _aspect = (float)Screen.width / Screen.height;

        _limitXMapPosition = -6000f;

        // The checks run in rising order with no early exit, so the highest threshold passed sets
        // the value.
        if(_aspect > 1.2f)
        {
            _limitXMapPosition = -5951.244f;
        }
        if (_aspect > 1.5f)
        {
            _limitXMapPosition = -5694.768f;
        }
        if (_aspect > 1.6f)
        {
            _limitXMapPosition = -5540.822f;
        }
        if (_aspect > 1.66f)
        {
            _limitXMapPosition = -5439.847f;
        }
        if (_aspect > 1.7f)
        {
            _limitXMapPosition = -5269.657f;
        }
    }
    private void Update()
    {
        // S and D keys show and hide the popup buttons directly.
        if(Input.GetKeyDown(KeyCode.S))
        {
            ShowButtons();
        }
        else if(Input.GetKeyDown(KeyCode.D))
        {
            HideButtons();
        }
    }

    /// <summary>
    /// Selects a character by name; a locked one toggles the unlock popup, otherwise scrolling is
    /// frozen and the map pans to that character's stop, with ReactiveScroll restoring scrolling
    /// once the pan completes.
    /// </summary>
    public void SelectCharacter(string charName)
    {
        Character.Select(charName);
		if(!Character.Selected.Unlocked)
		{
            CloseAllPopups(true);
            UnlockCharacterPopup.SetActive(!UnlockCharacterPopup.activeSelf);
			return;
		}

        Scroll.inertia = false;
        Scroll.horizontal = false;

        // A finished character pans to the far limit whatever its stored stop.
        if(Character.Selected.Finished) // If the character is complete
        {
            Map.DOAnchorPos(new Vector2(_limitXMapPosition, Map.localPosition.y), 1.5f).SetEase(Ease.InOutSine).OnComplete(ReactiveScroll);
        }
        else
        {
            // Stops 0 and 1 pin the map to its left edge and 15 and 16 to the right limit; any
            // other stop moves the map to minus that stop's anchored x.
            switch(Character.Selected.MapPosition)
            {
                case 0:
                case 1:
                    Map.DOAnchorPos(new Vector2(0f, Map.localPosition.y), 1.5f).SetEase(Ease.InOutSine).OnComplete(ReactiveScroll);
                    break;
                case 15:
                case 16:
                    Map.DOAnchorPos(new Vector2(_limitXMapPosition, Map.localPosition.y), 1.5f).SetEase(Ease.InOutSine).OnComplete(ReactiveScroll);
                    break;
                default:
                    Map.DOLocalMove(new Vector3(-Positions[Character.Selected.MapPosition].anchoredPosition.x, Map.localPosition.y), 1.5f).SetEase(Ease.InOutSine).OnComplete(ReactiveScroll);
                    break;
            }
        }

        Debug.Log(Positions[Character.Selected.MapPosition].anchoredPosition);
        Debug.Log(-Positions[Character.Selected.MapPosition].anchoredPosition);
    }

    /// <summary>
    /// Nudges markers that share a stop apart by 30 units per earlier character there, and fills
    /// the group and opened tables. Example: if AC2 and TI both sit on stop 4, AC2 comes first,
    /// stays put and the count becomes 1; TI then slides 30 right and the count becomes 2.
    /// </summary>
    private void MultipleCharacters()
    {
        _values = new List<int>();

        _values.Add(Character.AC.MapPosition);
        _values.Add(Character.AC2.MapPosition);
        _values.Add(Character.TI.MapPosition);
        _values.Add(Character.TI2.MapPosition);
        _values.Add(Character.MEL.MapPosition);
        _values.Add(Character.MEL2.MapPosition);

        _valuesCheck = new List<int>();

        _dictionary_MapPosition_ListPosition = new Dictionary<int, int>();
        _dictionary_CharacterID_Group = new Dictionary<int, int>();
        _dictionary_CharacterID_Opened = new Dictionary<int, bool>();

        for (int i = 0; i < _values.Count; i++)
        {
            if (!_valuesCheck.Exists(position => position == _values[i]))
            {
                _valuesCheck.Add(_values[i]);
                // The first character on a stop registers it with a count of 0 and is not moved.
                _dictionary_MapPosition_ListPosition.Add(_values[i], 0);
            }
            else
            {
                switch(i)
                {
                    case 0:
                        AC.DOAnchorPos(new Vector2(AC.anchoredPosition.x + (30 * _dictionary_MapPosition_ListPosition[_values[i]]), AC.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                        break;
                    case 1:  
                        AC2.DOAnchorPos(new Vector2(AC2.anchoredPosition.x + (30 * _dictionary_MapPosition_ListPosition[_values[i]]), AC2.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                        break;
                    case 2:  
                        TI.DOAnchorPos(new Vector2(TI.anchoredPosition.x + (30 * _dictionary_MapPosition_ListPosition[_values[i]]), TI.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                        break;
                    case 3:  
                        TI2.DOAnchorPos(new Vector2(TI2.anchoredPosition.x + (30 * _dictionary_MapPosition_ListPosition[_values[i]]), TI2.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                        break;
                    case 4:
                        MEL.DOAnchorPos(new Vector2(MEL.anchoredPosition.x + (30 * _dictionary_MapPosition_ListPosition[_values[i]]), MEL.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                        break;
                    case 5:
                        MEL2.DOAnchorPos(new Vector2(MEL2.anchoredPosition.x + (30 * _dictionary_MapPosition_ListPosition[_values[i]]), MEL2.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                        break;
                }
            }

            // Counted after the move, so the count used above equals the number of earlier
            // characters on this stop.
            _dictionary_MapPosition_ListPosition[_values[i]] ++;

            Debug.Log("<color=white>_dictionary_MapPosition_ListPosition[i]: " + _dictionary_MapPosition_ListPosition[_values[i]] + "</color>");

            _dictionary_CharacterID_Group.Add(i, _values[i]);
            _dictionary_CharacterID_Opened.Add(i, false);
        }
    }

    /// <summary>
    /// Holds the _expanding lock for 0.7 s, the length of the marker tweens started by Expand and
    /// ContractAll.
    /// </summary>
    public IEnumerator Expanding()
    {
        _expanding = true;
        yield return new WaitForSeconds(0.7f);
        _expanding = false;
    }

    /// <summary>
    /// Fans out every unopened character sharing the clicked character's stop, sliding the n-th
    /// one, counted from 0 in character-index order, by offset times n. Example with offset 100 and
    /// three characters on one stop: shifts of 0, 100 and 200. If any of them is already opened,
    /// the click instead loads the battle for the clicked character; if only one character stands
    /// on the stop, it loads straight away.
    /// </summary>
    public void Expand(int characterID)
    {
        if (_expanding)
            return;

        int index = 0;
        int offset = 100;

        // Mobile builds spread markers wider, 150 units instead of 100.
        if (PPref.MobileVersion)
            offset = 150;

        for (int i = 0; i < _values.Count; i++)
        {
            if(_values[i] == _dictionary_CharacterID_Group[characterID])
            {
                if(!_dictionary_CharacterID_Opened[i])
                {
                    switch(i)
                    {
                        case 0:
                            AC.DOAnchorPos(new Vector2(AC.anchoredPosition.x + (offset * index), AC.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                            break;
                        case 1:  
                            AC2.DOAnchorPos(new Vector2(AC2.anchoredPosition.x + (offset * index), AC2.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                            break;
                        case 2:  
                            TI.DOAnchorPos(new Vector2(TI.anchoredPosition.x + (offset * index), TI.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                            break;
                        case 3:  
                            TI2.DOAnchorPos(new Vector2(TI2.anchoredPosition.x + (offset * index), TI2.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                            break;
                        case 4:
                            MEL.DOAnchorPos(new Vector2(MEL.anchoredPosition.x + (offset * index), MEL.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                            break;
                        case 5:
                            MEL2.DOAnchorPos(new Vector2(MEL2.anchoredPosition.x + (offset * index), MEL2.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                            break;
                    }

                    StartCoroutine(Expanding());
                    // Becomes true here; ContractAll is the only place that sets it back.
                    _dictionary_CharacterID_Opened[i] = !_dictionary_CharacterID_Opened[i];
                }
                else
                {
                    LoadCorrectScene(characterID);
                    return;
                }

                // Counts every group member in order, so after the loop index equals the group
                // size.
                index ++;
            }
        }

        // Exactly one character on the stop: nothing to fan out, so the click selects and loads
        // directly.
        if(index == 1)
        {
            LoadCorrectScene(characterID);
        }
    }
    /// <summary>
    /// Converts the index to a name through CharacterName, selects it, then loads the 3D battle
    /// scene.
    /// </summary>
    private void LoadCorrectScene(int characterID)
    {
        Character.Select(CharacterName(characterID));
        LoadLevel.Load("Battles3d");
    }

    /// <summary>
    /// Same scene load as LoadCorrectScene, but lowers the music first and keeps the current
    /// selection.
    /// </summary>
    public void LoadBattle3DScene()
    {
        Music.VolumeDown();
        LoadLevel.Load("Battles3d");
    }

    /// <summary>
    /// Closes popups without hiding the buttons, reactivates and enables them, then fades them in
    /// and slides them to x 300 and -300.
    /// </summary>
    private void ShowButtons()
    {
        CloseAllPopups(false);

        _buttonsShowed = true;

        Button3D.BG.gameObject.SetActive(true);
        ButtonAR.BG.gameObject.SetActive(true);

        PopupButtonsBG.gameObject.SetActive(true);

        Button3D.Btn.interactable = true;
        ButtonAR.Btn.interactable = true;

        // HideButtons starts Hide by name, so it can be stopped by name here; otherwise a pending
        // Hide would deactivate the buttons after they had faded back in.
        StopCoroutine("Hide");
        PopupButtonsBG.DOFade(1f, EffectButtonTime).SetEase(Ease.InOutSine);
        PopupButtonsBG2.DOFade(1f, EffectButtonTime).SetEase(Ease.InOutSine);

        PopupButtonsText.DOFade(1f, EffectButtonTime).SetEase(Ease.InOutSine);

        Button3D.BG.DOFade(1f, EffectButtonTime).SetEase(Ease.InOutSine);
        Button3D.Button.DOFade(1f, EffectButtonTime).SetEase(Ease.InOutSine);
        Button3D.Text.DOFade(1f, EffectButtonTime).SetEase(Ease.InOutSine);
        Button3D.Trans.DOAnchorPos(new Vector2(300, -403), EffectButtonTime).SetEase(Ease.InOutSine);

        ButtonAR.BG.DOFade(1f, EffectButtonTime).SetEase(Ease.InOutSine);
        ButtonAR.Button.DOFade(1f, EffectButtonTime).SetEase(Ease.InOutSine);
        ButtonAR.Text.DOFade(1f, EffectButtonTime).SetEase(Ease.InOutSine);
        ButtonAR.Trans.DOAnchorPos(new Vector2(-300, -403), EffectButtonTime).SetEase(Ease.InOutSine);

        for (int i = 0; i < FixCanvases.Length; i++)
        {
            FixCanvases[i].sortingOrder++;
            FixCanvases[i].sortingOrder--;
        }
    }

    /// <summary>
    /// Fades the buttons out and slides them to x 512 and -512; Hide deactivates them once the
    /// fades have had EffectButtonTime to finish.
    /// </summary>
    private void HideButtons()
    {
        _buttonsShowed = false;

        StartCoroutine("Hide");
        PopupButtonsBG.DOFade(0f, EffectButtonTime).SetEase(Ease.InOutSine);
        PopupButtonsBG2.DOFade(0f, EffectButtonTime).SetEase(Ease.InOutSine);

        PopupButtonsText.DOFade(0f, EffectButtonTime).SetEase(Ease.InOutSine);

        Button3D.BG.DOFade(0f, EffectButtonTime).SetEase(Ease.InOutSine);
        Button3D.Button.DOFade(0f, EffectButtonTime).SetEase(Ease.InOutSine);
        Button3D.Text.DOFade(0f, EffectButtonTime).SetEase(Ease.InOutSine);
        Button3D.Trans.DOAnchorPos(new Vector2(512, -403), EffectButtonTime).SetEase(Ease.InOutSine);

        ButtonAR.BG.DOFade(0f, EffectButtonTime).SetEase(Ease.InOutSine);
        ButtonAR.Button.DOFade(0f, EffectButtonTime).SetEase(Ease.InOutSine);
        ButtonAR.Text.DOFade(0f, EffectButtonTime).SetEase(Ease.InOutSine);
        ButtonAR.Trans.DOAnchorPos(new Vector2(-512, -403), EffectButtonTime).SetEase(Ease.InOutSine);
    }

    /// <summary>
    /// Runs after the fade-out so the buttons vanish only once transparent, and makes them
    /// non-interactable so hidden buttons cannot be pressed.
    /// </summary>
    private IEnumerator Hide()
    {
        yield return new WaitForSeconds(EffectButtonTime);
        
        Button3D.Btn.interactable = false;
        ButtonAR.Btn.interactable = false;

        Button3D.BG.gameObject.SetActive(false);
        ButtonAR.BG.gameObject.SetActive(false);

        PopupButtonsBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reverses Expand on every stop: an opened character that was n-th in its stop's group moves
    /// back by the negative offset times n and its flag clears. Unopened characters still advance
    /// index, so each one's n matches the shift Expand gave it. The popup buttons are hidden first.
    /// </summary>
    public void ContractAll()
    {
        if (_expanding)
            return;

        HideButtons();

        int index = 0;
        int offset = -100;

        if (PPref.MobileVersion)
            offset = -150;

        // The outer loop visits every stop, and index restarts at 0 for each stop.
        for (int i = 0; i < Positions.Length; i++)
        {
            for(int j = 0; j < _values.Count; j ++)
            {
                if(_values[j] == i)
                {
                    if(_dictionary_CharacterID_Opened[j])
                    {
                        switch(j)
                        {
                            case 0:
                                AC.DOAnchorPos(new Vector2(AC.anchoredPosition.x + (offset * index), AC.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                                break;
                            case 1:  
                                AC2.DOAnchorPos(new Vector2(AC2.anchoredPosition.x + (offset * index), AC2.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                                break;
                            case 2:  
                                TI.DOAnchorPos(new Vector2(TI.anchoredPosition.x + (offset * index), TI.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                                break;
                            case 3:  
                                TI2.DOAnchorPos(new Vector2(TI2.anchoredPosition.x + (offset * index), TI2.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                                break;
                            case 4:
                                MEL.DOAnchorPos(new Vector2(MEL.anchoredPosition.x + (offset * index), MEL.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                                break;
                            case 5:
                                MEL2.DOAnchorPos(new Vector2(MEL2.anchoredPosition.x + (offset * index), MEL2.anchoredPosition.y), 0.7f).SetEase(Ease.InOutSine);
                                break;
                        }

                        StartCoroutine(Expanding());
                        _dictionary_CharacterID_Opened[j] = false;
                    }

                    index++;
                }
            }

            index = 0;
        }
    }

    /// <summary>
    /// Maps a marker index to the name checked by Character.IsThisCharacterUnlocked; any index
    /// outside 0 to 5 counts as locked.
    /// </summary>
    public bool CharacterUnlocked(int i)
    {
        Debug.Log("<color=red>CharacterUnlocked: " + i + "</color>");
        switch (i)
        {
            case 0:
                return Character.IsThisCharacterUnlocked("AC");
            case 1:
                return Character.IsThisCharacterUnlocked("AC2");
            case 2:
                return Character.IsThisCharacterUnlocked("TI");
            case 3:
                return Character.IsThisCharacterUnlocked("TI2");
            case 4:
                return Character.IsThisCharacterUnlocked("MEL");
            case 5:
                return Character.IsThisCharacterUnlocked("MEL2");
            default:
                return false;
        }
    }

    /// <summary>
    /// Index to that character's Name in marker order; any other index gives an empty string.
    /// </summary>
    private string CharacterName(int i)
    {
        switch (i)
        {
            case 0:
                return Character.AC.Name;
            case 1:
                return Character.AC2.Name;
            case 2:
                return Character.TI.Name;
            case 3:
                return Character.TI2.Name;
            case 4:
                return Character.MEL.Name;
            case 5:
                return Character.MEL2.Name;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Stores the chosen point in Common.selScenario for the next scene, lowers the music, then
    /// loads the Battles scene.
    /// </summary>
    public void SelectPoint(int value)
    {
        Common.selScenario = value;
        Music.VolumeDown();
        LoadLevel.Load("Battles");
    }

    /// <summary>
    /// Last step of a reset or move: after the map pan, picks the marker whose lowercase name
    /// matches the selected character and glides it in world space to its stop over 3 s, ending
    /// with ReactiveScroll.
    /// </summary>
    private void UpdatePosition()
    {
        switch (Character.Selected.Name)
        {
            case "ac":
                _target = AC;
                break;
            case "ti":
                _target = TI;
                break;
            case "mel":
                _target = MEL;
                break;
            case "ac2":
                _target = AC2;
                break;
            case "ti2":
                _target = TI2;
                break;
            case "mel2":
                _target = MEL2;
                break;
        }

        Debug.Log(Character.Selected.Name);

        _target.DOMove(Positions[Character.Selected.MapPosition].position, 3f).SetEase(Ease.InOutSine).OnComplete(ReactiveScroll);
    }
    /// <summary>
    /// Completion callback of the map and marker tweens here; restores dragging and releases the
    /// _moving lock.
    /// </summary>
    public void ReactiveScroll()
    {
        Scroll.inertia = true;
        Scroll.horizontal = true;
        _moving = false;
    }
    /// <summary>
    /// Sends the selected character back to stop 0 as unfinished and starts the pan-then-move
    /// chain; ignored while a move is still running.
    /// </summary>
    public void ResetCharacter()
    {
        if (_moving)
            return;

        _moving = true;

        Character.Selected.MapPosition = 0;
        Character.Selected.Finished = false;

        Scroll.inertia = false;
        Scroll.horizontal = false;

        MoveToCharacterPosition();
    }

    /// <summary>
    /// Pans the map to the selected character's stop, pinning stops 0 and 1 to the left edge, then
    /// chains UpdatePosition to move the marker.
    /// </summary>
    public void MoveToCharacterPosition()
    {
        if (Character.Selected.MapPosition == 0 || Character.Selected.MapPosition == 1)
        {
            Map.DOAnchorPos(new Vector2(0f, Map.localPosition.y), 1.5f).SetEase(Ease.InOutSine).OnComplete(UpdatePosition);
        }
        else
        {
            Map.DOLocalMove(new Vector3(-Positions[Character.Selected.MapPosition].anchoredPosition.x, Map.localPosition.y), 1.5f).SetEase(Ease.InOutSine).OnComplete(UpdatePosition);
        }
    }
    /// <summary>
    /// Snaps each marker to its stop's world position with no animation.
    /// </summary>
    private void InitialUpdate()
    {
        AC.position = Positions[Character.AC.MapPosition].position;
        TI.position = Positions[Character.TI.MapPosition].position;
        MEL.position = Positions[Character.MEL.MapPosition].position;

        AC2.position = Positions[Character.AC2.MapPosition].position;
        TI2.position  = Positions[Character.TI2.MapPosition].position;
        MEL2.position = Positions[Character.MEL2.MapPosition].position;
    }
    /// <summary>
    /// Advances the selected character one stop unless it is already on the last one or a move is
    /// running. Example: with ten stops, MapPosition 9 is the last and the call does nothing.
    /// </summary>
    public void MovePosition()
    {
        if (Character.Selected.MapPosition < Positions.Length - 1 && !_moving)
        {
            Character.Selected.MapPosition++;

            _moving = true;

            Scroll.inertia = false;
            Scroll.horizontal = false;

            MoveToCharacterPosition();
        }
    }
    /// <summary>
    /// Deactivates every popup and marks the selection panel closed; ShowButtons passes false so
    /// the buttons it is about to show are not hidden.
    /// </summary>
    public void CloseAllPopups(bool hideButtons)
    {
        foreach (GameObject popup in Popups)
            popup.SetActive(false);

        CharacterSelectionPanelCon.Opened = false;

        if (hideButtons)
            HideButtons();
    }
    /// <summary>
    /// Same as CloseAllPopups except that CharacterSelectionPanelCon.Opened is left as it is.
    /// </summary>
    public void CloseAllPopupsHack(bool hideButtons)
    {
        foreach (GameObject popup in Popups)
            popup.SetActive(false);

        if (hideButtons)
            HideButtons();
    }
}
