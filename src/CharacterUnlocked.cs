/*
 * Handles a tap on a gallery character icon. Start selects CharacterName and replaces it with the
 * name Character.Selected reports, so later comparisons use that form. Select ignores taps while
 * the popup is open. It then either loads the gallery scene at once or first fades the icon to
 * white over one second. ReturnSceneName sends names containing "ac", "mel" or "ti" (except
 * "malaktic") to PrireraGallery and all others to Villains.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CharacterUnlocked : MonoBehaviour {

	public string CharacterName;
	public GameObject PopUp;
	LockedTextPopup _popupScript;
	bool _unlocked;

	Image _image;

	Color _initColor;

	void Start () 
	{
		Character.Select(CharacterName);
        CharacterName = Character.Selected.Name;
		_image = GetComponent<Image>();
		_popupScript = PopUp.GetComponent<LockedTextPopup>();

		_initColor = _image.color ;
	}
	
	public void Select()
	{
		// An open popup blocks selection entirely.
		if(PopUp.activeSelf)
			return;

		Character.Select(CharacterName);

		if(_unlocked)
		{
            Debug.Log("CharacterName: " + CharacterName);
            if (CharacterName.ToLower().Contains("ac") == true || ( CharacterName.ToLower().Contains("ti")  == true && CharacterName.ToLower() != "malaktic") || CharacterName.ToLower().Contains("mel") == true)
            {
                Application.LoadLevel("PrireraGallery");
            }else
            {
                Application.LoadLevel("Villains");
            }
		}else
		{
			DOTween.To(() => _image.color,
                 value => _image.color = value,
                 Color.white, 1f).SetEase(Ease.InOutSine).OnComplete(() => {
                     Application.LoadLevel(ReturnSceneName());
                    });
		}
	}

	void SetPopUp()
	{
		PopUp.SetActive(true);
		_popupScript.InitEffect();
		_popupScript.CharacterImage = _image;
		_popupScript.InitColor = _initColor;
	}

	string ReturnSceneName()
	{
        if (CharacterName.ToLower().Contains("ac") == true || (CharacterName.ToLower().Contains("ti") == true && CharacterName.ToLower() != "malaktic") || CharacterName.ToLower().Contains("mel") == true)
        {
            return "PrireraGallery";
        }else
        {
            return "Villains";
        }

	}
}
