/*
 * At start, sets its Text to the localized PartOne and PartTwo keys, both uppercased and separated
 * by a blank line.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankTraductor : MonoBehaviour {

	public string PartOne;
	public string PartTwo;

	private Text _text;

	// Use this for initialization
	void Start () {
		_text = GetComponent<Text>();

		_text.text = LanguageManager.GetText(PartOne).ToUpper() + "\n\n" + LanguageManager.GetText(PartTwo).ToUpper();
	}
}
