/*
 * Runs a character-scan screen. SelectAnim shows the detection whose name matches, hides the
 * others and the scan object, and makes that character's Animator the one the buttons drive.
 * Button handlers fire Animator triggers and disable the buttons until AnimController calls
 * EnableButtons after its tween. A button panel slides in once the animation reaches an
 * Idle-tagged state, guarded by _buttonAnimated and the tween id "AnimTween". A separate unlock
 * path plays a sound, slides a popup in and out, and briefly hides the matching character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CharacterAnimationsScanController : MonoBehaviour
{
    [System.Serializable]
    public class Detection
    {
        public string CharName;
        public Animator Anim;
        public GameObject Character;
    }

    public JokerCard Joker;
    public RectTransform PopupRectTrans;
    public RectTransform PopupInfoStore;
    public GameObject ScanGo;
    public RectTransform AnimRectTrans;
    public Detection[] Detections;
    public Animator Anim;
    public Button[] AnimButtons;
    public AudioClip UnlockedCardSound;

    /// <summary>
    /// The popup's designed Y, read in Start before the popup is parked off-screen at 1400.
    /// </summary>
    private float _initPopupY;
    /// <summary>
    /// Number of the trigger Anim1 fires next, alternating between 1 and 2.
    /// </summary>
    private int _anim;
    private bool _buttonAnimated;

    void Start()
    {
        AnimRectTrans.anchoredPosition = new Vector2(AnimRectTrans.anchoredPosition.x, -400f);
        _initPopupY = PopupRectTrans.anchoredPosition.y;
        PopupRectTrans.anchoredPosition = new Vector2(PopupRectTrans.anchoredPosition.x, 1400f);
        PopupRectTrans.gameObject.SetActive(false);

        _anim = 1;

        Joker.HideAll();
        Music.VolumeDown(0.6f, 0.2f);
    }

    public void HidePopupInfoStore()
    {
        PopupInfoStore.anchoredPosition = new Vector2(PopupInfoStore.anchoredPosition.x, 3000f);
        PopupInfoStore.gameObject.SetActive(false);
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
            Anim1Old();
        else if (Input.GetKeyDown(KeyCode.Alpha2))
            Anim2();
        else if (Input.GetKeyDown(KeyCode.R))
        {
            Character.AC.Unlocked = false;
            Character.AC2.Unlocked = false;
            Character.TI.Unlocked = false;
            Character.TI2.Unlocked = false;
            Character.MEL.Unlocked = false;
            Character.MEL2.Unlocked = false;
            Character.CHUPPER.Unlocked = false;
            Character.FLOFF.Unlocked = false;
            Character.MRSHA.Unlocked = false;
            Character.LORDFEAR.Unlocked = false;
            Debug.Log("RESET");
        }

        // Anim stays null until SelectAnim assigns a detection's Animator, so the panel logic
        // waits for a scan.
        if (Anim == null)
            return;

        // Example: SelectAnim parks the panel at -600; the first Idle frame starts a 2.5 s OutBack
        // slide to 400 and sets the flag, so later Idle frames start nothing until DisableButtons
        // or SelectAnim clears it.
        if (Anim.GetCurrentAnimatorStateInfo(0).IsTag("Idle") && !_buttonAnimated)
        {
            _buttonAnimated = true;
            DOTween.To(() => AnimRectTrans.anchoredPosition, x => AnimRectTrans.anchoredPosition = x,
                new Vector2(AnimRectTrans.anchoredPosition.x, 400f), 2.5f).SetEase(Ease.OutBack).SetId("AnimTween");
        }
    }

    public void DisableButtons()
    {
        // Killing by id stops an unfinished slide so it cannot pull the panel back up after it is
        // parked below.
        DOTween.Kill("AnimTween");

        AnimButtons[0].interactable = false;
        AnimButtons[1].interactable = false;
        AnimRectTrans.anchoredPosition = new Vector2(AnimRectTrans.anchoredPosition.x, -600f);
        _buttonAnimated = false;
    }

    public void EnableButtons()
    {
        AnimButtons[0].interactable = true;
        AnimButtons[1].interactable = true;
    }

    public void Anim1()
    {
        AnimButtons[0].interactable = false;
        AnimButtons[1].interactable = false;
        Anim.SetTrigger("Anim" + _anim);
        // Example: the first call fires "Anim1" and stores 2, the next fires "Anim2" and stores 1;
        // Start and HideCharacters reset it to 1.
        _anim = _anim == 1 ? 2 : 1;
    }

    public void Anim1Old()
    {
        AnimButtons[0].interactable = false;
        AnimButtons[1].interactable = false;
        Anim.SetTrigger("Anim1");
    }

    public void Anim2()
    {
        AnimButtons[0].interactable = false;
        AnimButtons[1].interactable = false;
        Anim.SetTrigger("Anim2");
    }

    public void SelectAnim(string name)
    {
        foreach (var det in Detections)
        {
            // Both names pass through Character.NameCorrector before comparing; every matching
            // detection is shown and every other one hidden.
            if (Character.NameCorrector(det.CharName) == Character.NameCorrector(name))
            {
                Debug.Log("<color=green>NAME: " + det.CharName + "</color>");
                Anim = det.Anim;
                det.Character.SetActive(true);
                ScanGo.SetActive(false);

                DOTween.Kill("AnimTween");
                AnimRectTrans.anchoredPosition = new Vector2(AnimRectTrans.anchoredPosition.x, -600f);
                _buttonAnimated = false;

                EnableButtons();
            }
            else
            {
                det.Character.SetActive(false);
            }
        }
    }

    public void HideCharacters()
    {
        foreach (var det in Detections)
        {
            det.Character.SetActive(false);
        }

        ScanGo.SetActive(true);
        _anim = 1;

        Joker.HideAll();
    }

    public void AnimateUnlockPopup(string charName)
    {
        AudioSource.PlayClipAtPoint(UnlockedCardSound, Camera.main.transform.position);
        PopupRectTrans.gameObject.SetActive(true);
        StartCoroutine(AnimationWait());
        // The string overload starts HideAndShow by name, with charName as its single argument.
        StartCoroutine("HideAndShow", charName);
    }

    private IEnumerator AnimationWait()
    {
        DOTween.To(() => PopupRectTrans.anchoredPosition, x => PopupRectTrans.anchoredPosition = x,
            new Vector2(PopupRectTrans.anchoredPosition.x, _initPopupY), 3f);

        // The wait counts from the start of the 3 s slide-in, so the popup rests about 6 s before
        // its 3 s slide-out, after which it is deactivated.
        yield return new WaitForSeconds(9f);

        DOTween.To(() => PopupRectTrans.anchoredPosition, x => PopupRectTrans.anchoredPosition = x,
            new Vector2(PopupRectTrans.anchoredPosition.x, 1400f), 3f)
            .OnComplete(() => PopupRectTrans.gameObject.SetActive(false));
    }

    private IEnumerator HideAndShow(string charName)
    {
        // The character stays hidden for 3.5 s, just past the 3 s popup slide-in.
        var character = SelectCharacter(charName);
        character.SetActive(false);
        yield return new WaitForSeconds(3.5f);
        character.SetActive(true);
    }

    private GameObject SelectCharacter(string name)
    {
        // Returns the character of the first detection whose corrected name matches, or null when
        // none does.
        return Detections.Where(d => Character.NameCorrector(d.CharName) == Character.NameCorrector(name)).Select(d => d.Character).FirstOrDefault();
    }
}
