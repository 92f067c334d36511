/*
 * Cycles an Image through Colors endlessly, tweening to each color over EffectTime. After each
 * tween it starts a new coroutine for the next index, wrapping to 0 after the last one, so Colors
 * needs at least one entry.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class MultipleColorsTween : MonoBehaviour {

	public Color[] Colors;
	public float EffectTime = 2.0f;
	public Ease EaseType = Ease.InOutSine;

	private Image _image;
	private int _actualColor;

	void Start () {
		_image = GetComponent<Image>();

		StartCoroutine(LoopEffect(Colors[0]));
	}
	
	IEnumerator LoopEffect(Color color){
		_image.DOColor(color, EffectTime).SetEase(EaseType);

		yield return new WaitForSeconds(EffectTime);

		_actualColor += 1;
		if(_actualColor >= Colors.Length)
			_actualColor = 0;

		// Each step starts a fresh coroutine instead of looping, so the current one ends here.
		StartCoroutine(LoopEffect(Colors[_actualColor]));
	}
}
