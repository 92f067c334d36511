/*
 * Makes a UI arrow nudge sideways from its starting anchored position and spring back, repeating
 * forever. Left flips the nudge direction.
 */
using DG.Tweening;
using UnityEngine;

public class ArrowEffect : MonoBehaviour
{
    public bool Left = false;


    public float FirstTime = .5f;
    public float SecondTime = 1.5f;

    public Ease FirstEase = Ease.InOutSine;
    public Ease SecondEase = Ease.OutElastic;

    private RectTransform _transform;
    private Vector2 _initPosition;

	void Start ()
	{
	    _transform = GetComponent<RectTransform>();
	    // The resting position is captured once, so both legs of every loop are measured from
	    // where the arrow sat at start.
	    _initPosition = _transform.anchoredPosition;

	    float distance = 100;

	    if (Left)
	    {
	        distance = -100;
	    }

	    Sequence sequence = DOTween.Sequence();

		// First leg: move to the offset position in FirstTime seconds. Second leg: return with
		// SecondEase in SecondTime seconds. Example: start (0,0), Left false gives (100,0) after
		// 0.5 s, then back to (0,0) over 1.5 s; SetLoops(-1) repeats the sequence endlessly.
		sequence.Append(DOTween.To(() => _transform.anchoredPosition,(value)=> _transform.anchoredPosition = value, _initPosition + new Vector2(distance,0),FirstTime).SetEase(FirstEase) ).Append(
			DOTween.To(() => _transform.anchoredPosition,(value)=> _transform.anchoredPosition = value, _initPosition, SecondTime ).SetEase(SecondEase) ).
			SetLoops(-1);



	}
	
}
