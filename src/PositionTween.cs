/*
 * Slides a UI element from FromPosition to the anchored position it had in the editor, after an
 * optional delay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PositionTween : MonoBehaviour {
    
    public float Time = 1f;
    public Ease EaseEffect = Ease.InOutSine;

    public Vector2 FromPosition;
    public float DelayTime = 0f;

    private Vector2 _initPosition;
    private RectTransform _transform;

    IEnumerator Start()
    {
        _transform = GetComponent<RectTransform>();
        _initPosition = _transform.anchoredPosition;

        // The jump happens before the delay, so the element waits at FromPosition instead of
        // flashing at its final spot.
        _transform.anchoredPosition = FromPosition;

        yield return new WaitForSeconds(DelayTime);

        // The getter returns FromPosition, so the tween starts there even if something moved the
        // element during the delay.
        DOTween.To(() => FromPosition, (value) => _transform.anchoredPosition = value, _initPosition, Time).SetEase(EaseEffect);
    }
}
