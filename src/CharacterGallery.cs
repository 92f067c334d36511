/*
 * Shows the gallery page of the selected character: sprite, position, localized text, name, actios
 * bar and a narration clip in the current language. Start picks the sprite index, text key and
 * version number from the character's name and passes them to Setup. After a bottle scan, the bar
 * first fills to actios minus 5, and BotellinUnlockedEffect then counts up to the full value. The
 * narration starts one second after Start, and Pause toggles it together with its icon.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CharacterGallery : MonoBehaviour {

    public bool TESTING = false;
    public string CHARACTERTESTINGNAME;
    public string LANGUAGE;

    public Image CharacterImage;
    [System.Serializable]
    public class CharactersPositions
    {
        public bool Move;
        public Vector2 Position;
    }

    public CharactersPositions[] Positions;
    public Text CharacterName, CharacterText, Actios;
    public Image ActiosBar;
    public Sprite[] CharacterImages;

    AudioSource _as;

    public Image AudioImage;

    public Sprite AudioOn, AudioOff;

    [System.Serializable]
    public class LocomotionsLanguages
    { 
        public AudioClip[] Hungarian, Czech, Slovak, Rumanian, Italian;
    }
    public LocomotionsLanguages LocomotionsLanguage;
    void Awake()
    {
        // In testing mode the inspector's LANGUAGE value overrides the stored language before
        // anything reads it.
        if (TESTING)
            PPref.Language = LANGUAGE;

        // Stops every running DOTween tween, so no tween from the previous scene keeps animating
        // here.
        DOTween.Kill();
        Music.VolumeDown(0.6f, 0.035f);
    }

    double Scale(double valueIn, double baseMin, double baseMax, double limitMin, double limitMax)
    {
        return ((limitMax - limitMin) * (valueIn - baseMin) / (baseMax - baseMin)) + limitMin;
    }

    void Start()
    {
        _as = GetComponent<AudioSource>();

        Debug.Log(CHARACTERTESTINGNAME);

        if (TESTING)
        {
            Character.Select(CHARACTERTESTINGNAME);
        }

        // Actios text is optional; every write to it is guarded against null.
        if (Actios != null)
        {
            Actios.text = Character.Selected.Actios + " " + LanguageManager.GetText("actios");
        }

        // Coming from a bottle scan, actios is shown 5 lower at first. For example, actios 30
        // shows 25 and a 0.5 bar, and once that tween completes the bar moves to 0.6. The flag is
        // cleared so the effect plays only once.
        if(PPref.ComingFromBottleScan)
        {
            if (Actios != null)
                Actios.text = ((Character.Selected.Actios - 5) + " " + LanguageManager.GetText("actios")).ToUpper();

            DOTween.To(() => ActiosBar.fillAmount,
                value => ActiosBar.fillAmount = value,
                (float)Scale(Character.Selected.Actios - 5, 0, 50, 0, 1), 1.5f).SetEase(Ease.OutBack).OnComplete(() => {
                    StartCoroutine(BotellinUnlockedEffect());
                });


            PPref.ComingFromBottleScan = false;
        }else
        {
            DOTween.To(() => ActiosBar.fillAmount,
                value => ActiosBar.fillAmount = value,
                (float)Scale(Character.Selected.Actios, 0, 50, 0, 1), 1.5f).SetEase(Ease.OutBack);
        }


        // A name not listed here skips Setup, so the sprite, text and clip stay as set in the
        // scene, and PlayDelay still plays whatever clip the AudioSource holds. The villain cases
        // reuse indices 0 to 4 of the same arrays.
        switch (Character.Selected.Name)
		{
		case "ac":
            Setup(0, "AC",1);
		    break;
		case "ac2":
            Setup(1, "AC", 2);
		    break;
		case "ti":
            Setup(2, "TI", 1);
            break;
        case "ti2":
            Setup(3, "TI", 2);
		        break;
		case "mel":
            Setup(4, "MEL", 1);
		        break;
		case "mel2":
            Setup(5, "MEL", 2);
            break;
        case "chupper":
            Setup(0, "CHUPPER");
            break;
        case "floff":
            Setup(1, "FLOFF");
            break;
        case "mrsha":
            Setup(2, "MR.HA");
            break;
        case "mrha":
            Setup(2, "MR.HA");
            break;
        case "lord fear":
            Setup(3, "LORD FEAR");
            break;
        case "malaktic":
            Setup(4, "MALAKTIC");
            break;
        }
        // The clip set by Setup starts after one second.
        StartCoroutine(PlayDelay());
    }
    
    IEnumerator PlayDelay()
    {
        yield return new WaitForSeconds(1f);

        _as.Play();
    }

    IEnumerator BotellinUnlockedEffect()
    {
        yield return new WaitForSeconds(1f);

        // Needs a NumberCountTween on the Actios object; the text counts up while the bar tweens
        // to the full value.
        if (Actios != null)
            StartCoroutine(Actios.GetComponent<NumberCountTween>().PlayTween());

        DOTween.To(() => ActiosBar.fillAmount,
                 value => ActiosBar.fillAmount = value,
                 (float)Scale(Character.Selected.Actios, 0, 50, 0, 1), 1.5f).SetEase(Ease.OutBack);
    }

    void Setup(int arrayNumber, string name,int charNumer = 1)
    {
        CharacterImage.sprite = CharacterImages[arrayNumber];
        CharacterImage.SetNativeSize();
        // A position is applied only when its Move flag is set; otherwise the image keeps its
        // anchored position from the layout.
        if (Positions[arrayNumber].Move)
        {
            CharacterImage.rectTransform.anchoredPosition = Positions[arrayNumber].Position;
        }

        // Languages without a clip array give null, which leaves the AudioSource without a clip.
        _as.clip = LanguageClip(arrayNumber);
        // Text keys are the translated name plus suffixes built by string concatenation. For "AC"
        // with charNumer 1, the keys are name+"1", name+"12" and name+"122" here, then name+"13".
        // Other languages use only name+"1" and name+"13".
        if(PPref.Language == "Hungarian" || PPref.Language == "Italian" || PPref.Language == "Rumanian")
        {
            CharacterText.text = LanguageManager.GetText(LanguageManager.GetText(name) + charNumer) + "\n\n" + LanguageManager.GetText(LanguageManager.GetText(name) + charNumer+"2") + "\n\n" + LanguageManager.GetText(LanguageManager.GetText(name) + charNumer+"22") + "\n\n" + LanguageManager.GetText(LanguageManager.GetText(name) + "13");
        }else
        {
            CharacterText.text = LanguageManager.GetText(LanguageManager.GetText(name) + charNumer) + "\n\n" + LanguageManager.GetText(LanguageManager.GetText(name) + "13");
        }
        CharacterName.text = LanguageManager.GetText(name.ToLower() + " Name").ToUpper();
        // Second versions get " 2". First versions get " 1" only when the translated name is
        // exactly AC, TI or MEL, so villain names stay bare.
        if (charNumer > 1)
            CharacterName.text += " 2";
        else if (CharacterName.text == "AC" || CharacterName.text == "TI" || CharacterName.text == "MEL")
            CharacterName.text += " 1";
    }

    public void Pause()
    {
        if (_as.isPlaying)
        {
            AudioImage.sprite = AudioOff;
            _as.Pause();
        }
        else
        {
            AudioImage.sprite = AudioOn;
            _as.Play();
        }
    }

    /// <summary>
    /// value must be a valid index into the array for the current language.
    /// </summary>
    AudioClip LanguageClip(int value)
    {
        switch (PPref.Language)
        {
            case "Hungarian":
                return LocomotionsLanguage.Hungarian[value];
            case "Italian":
                return LocomotionsLanguage.Italian[value];
            case "Czech":
                return LocomotionsLanguage.Czech[value];
            case "Rumanian":
                return LocomotionsLanguage.Rumanian[value];
            case "Slovak":
                return LocomotionsLanguage.Slovak[value];
            default:
                return null;
        }
    }
}
