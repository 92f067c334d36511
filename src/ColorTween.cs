/*
 * On Start, tweens the Image color to secondColor and back without end, each leg taking EffectTime
 * with EaseType.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ColorTween : MonoBehaviour
{
    public float EffectTime = 1f;
    public Ease EaseType = Ease.InOutSine;
    public Color secondColor = Color.blue;

    private Image _image;
	// Use this for initialization
	private void Start () {
        _image = GetComponent<Image>();
	    _image.DOColor(secondColor, EffectTime).SetEase(EaseType).SetLoops(-1, LoopType.Yoyo);
	}
}
