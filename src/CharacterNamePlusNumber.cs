/*
 * Writes the translated, upper-cased text plus a space and Number into this object's Text, for
 * example "AC 1".
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterNamePlusNumber : MonoBehaviour {

	public string TextToTraduce;

	private Text _t;
	public int Number = 1;

	// Use this for initialization
	void Start () {
		_t = GetComponent<Text>();
		_t.text = LanguageManager.GetText(TextToTraduce).ToUpper() + " " + Number;
	}
}
