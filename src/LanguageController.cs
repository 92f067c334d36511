/*
 * In Awake, can override the stored location and language with inspector enum values, logs both,
 * then loads the language table. Being in Awake, it runs before any Start method in the scene.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour {

	public bool ChangeIt;

	public PPref.Languages Language;
	public PPref.Localations Localation;

	public bool ChangeItForTest;
	void Awake () {
		if (ChangeIt) 
		{
			PPref.Localation = Localation.ToString();
			PPref.Language = Language.ToString();
		}

		Debug.Log("<color=yellow>Location:</color> "+ PPref.Localation);
		Debug.Log("<color=yellow>Language:</color> "+ PPref.Language);

        LanguageManager.LoadLanguage(PPref.Language);

        
	}
	
}
