/*
 * Counts a number shown in a Text up by one, Add times, with a scale punch on each step. PlayTween
 * has to be run as a coroutine because it caches the components that Effect uses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class NumberCountTween : MonoBehaviour {

	public int Add = 5;
	public float DelayTime = 5.0f;
	public float EffectTime = 5.0f;

	private int _count;
	private Text _text;
	private RectTransform _transform;

	public IEnumerator PlayTween () {
		_transform = GetComponent<RectTransform>();
		_text = GetComponent<Text>();

		// Only the first two characters are parsed, so the text must start with a number that
		// int.Parse accepts there.
		_text.text = int.Parse(_text.text.Substring(0,2)) + " " + LanguageManager.GetText("actios");
		yield return new WaitForSeconds(DelayTime);
		StartCoroutine(Effect());
	}

	IEnumerator Effect(){
		_text.text = (int.Parse(_text.text.Substring(0,2)) + 1) + " " + LanguageManager.GetText("actios");
		_count++;
		// Each punch lasts EffectTime/(Add-1), and the steps come EffectTime/Add apart; with Add 5
		// and EffectTime 5 that gives 1.25 s punches every second.
		_transform.DOPunchScale(new Vector3(0, 0.4f), EffectTime / (Add - 1), 10, 1);
		yield return new WaitForSeconds(EffectTime / Add);

		// With Add 5, PlayTween starts the first step and four more chain here, so the text rises
		// by five.
		if(_count < Add)
			StartCoroutine(Effect());
	}
}
