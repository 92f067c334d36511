using UnityEngine;

public class LanguageTestController : MonoBehaviour {
	/// <summary>
	/// Stores the language, then reloads "Menu" so its components read it.
	/// </summary>
	public void SelectLanguage(string lang) {
		PPref.Language = lang;
		Application.LoadLevel("Menu");
	}
}
