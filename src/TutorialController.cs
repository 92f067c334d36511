/*
 * Runs a tutorial made of stacked images, where only the image at index AlphaOn's target is
 * visible. Awake hides every image except the first and the Okay button. It also swaps the first
 * four Uniflow photos for textures chosen by location and language. AlphaOn fades images in 0.3
 * seconds and shows the Okay button only on the last image. ShowOkayButton and HideOkayButton
 * apply their changes at once; their final wait does nothing more.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialController : MonoBehaviour {
	
	public Image[] Images;

	public GameObject TextPrefab;
	public GameObject TextPrefabMobile;

	public Image OkayImage;
	public Button OkayButton;
    public Text OkayText;
    public PlayBackButtonSound _playBackButton;
    public ButtonPressedEffect _buttonEffect;

    public UniflowGallery Uniflow;

    public TutoImg TutorialImages;


    [System.Serializable]
    public class TutoImg
    {
        public TutoImgSub SwiGer, SwiFre, BeFre, BeDut, Ger;
    }

    [System.Serializable]
    public class TutoImgSub
    {
        public Texture2D[] Images;
    }


	// Use this for initialization

    void Awake()
    {
        // Being in the "Tutorial" scene sets PPref.Tutorial_FirstTime.
        if (Application.loadedLevelName == "Tutorial")
        {
            PPref.Tutorial_FirstTime = true;
        }

        // A duration of 0 hides images 1 and up immediately, so only image 0 is visible at start.
        for (int i = 0; i < Images.Length; i++)
        {
            if (i != 0)
            {
                Images[i].CrossFadeAlpha(0, 0, false);
            }
        }

        // Exactly four photos are replaced, so each chosen texture array and Uniflow.photoList
        // need at least four entries. A location or language not matched here keeps the existing
        // photos.
        if (PPref.Localation == "Switzeland" )
        {
            if (PPref.Language == "Germany" || PPref.Language == "Germany Swe")
            {
                for (int i = 0; i < 4; i++)
                {
                    Uniflow.photoList[i] = TutorialImages.SwiGer.Images[i];
                }
            }else if (PPref.Language == "French")
            {
                Debug.Log("hm");
                for (int i = 0; i < 4; i++)
                {
                    Uniflow.photoList[i] = TutorialImages.SwiFre.Images[i];
                }
            }
        }else if (PPref.Localation == "Belgium")
        {
            if (PPref.Language == "French")
            {
                for (int i = 0; i < 4; i++)
                {
                    Uniflow.photoList[i] = TutorialImages.BeFre.Images[i];
                }
            }
            else if (PPref.Language == "Flemish")
            {
                for (int i = 0; i < 4; i++)
                {
                    Uniflow.photoList[i] = TutorialImages.BeDut.Images[i];
                }
            }
        }else if (PPref.Localation == "Germany")
        {
            for (int i = 0; i < 4; i++)
            {
                Uniflow.photoList[i] = TutorialImages.Ger.Images[i];
            }
        }
        // The Okay button starts invisible; reaching the last image fades it in.
        OkayImage.CrossFadeAlpha(0,0,false);
        OkayText.CrossFadeAlpha(0,0,false);
        
    }
	
	public void AlphaOn(int target)
	{
		for (int i = 0; i < Images.Length; i++) 
		{
			if(i != target)
			{
				Images[i].CrossFadeAlpha(0,0.3f,false);
			}
		}
		// With five images, AlphaOn(4) shows the Okay button and any other target hides it.
		if(target == Images.Length-1)
		{
			StartCoroutine(ShowOkayButton());
		}else
		{
			StartCoroutine(HideOkayButton());
		}
		Images[target].CrossFadeAlpha(1,0.3f,false);
	}

    IEnumerator ShowOkayButton()
    {
        // Enables the button, its press effect and its sound components together with the fade,
        // and HideOkayButton disables the same set.
        OkayButton.enabled = true;
        OkayImage.CrossFadeAlpha(1, 0.3f, false);
        OkayText.CrossFadeAlpha(1, 0.3f, false);
        _buttonEffect.enabled = true;
        _playBackButton.enabled = true;
        yield return new WaitForSeconds(0.3f);
    }

    IEnumerator HideOkayButton()
    {
        OkayButton.enabled = false;
        OkayImage.CrossFadeAlpha(0, 0.3f, false);
        OkayText.CrossFadeAlpha(0, 0.3f, false);
        _buttonEffect.enabled = false;
        _playBackButton.enabled = false;
        yield return new WaitForSeconds(0.3f);

    }
}
