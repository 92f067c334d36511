/*
 * On pointer down over an interactable Button on the same object, slides _effect horizontally
 * across the mask image with a DOTween tween that lasts EffecTime seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonPressedEffect : MonoBehaviour, IPointerDownHandler
{
    public float EffecTime = 0.4f;
    public Image MaskImg;
    public RectTransform _effect;

    private Button _button;
	// Use this for initialization
	private void Start () {
	    _button = GetComponent<Button>();
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
	    if (!_button.interactable)
	    {
	        return;
	    }

	    // Each end of the x range is half the mask width plus half the effect width. For example,
	    // a mask of 200 and an effect of 50 run from -125 to 125.
	    DOTween.To(() => new Vector3(-(MaskImg.rectTransform.sizeDelta.x * 0.5f) - (_effect.sizeDelta.x * 0.5f), 0f, 0f),
	            value => _effect.anchoredPosition = value,
	            new Vector3((MaskImg.rectTransform.sizeDelta.x * 0.5f) + (_effect.sizeDelta.x * 0.5f), 0f, 0f), EffecTime).SetEase(Ease.InOutSine);
	}
}
