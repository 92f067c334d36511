/*
 * Makes a UI element pulse forever. After a 0.3 s pause it bounces its scale to (1, 1, 0) over one
 * second, then eases back to its starting scale over one second, and repeats.
 */
using UnityEngine;

using DG.Tweening;

public class BattleButtonEffect : MonoBehaviour
{
    private RectTransform _transform;
    private Vector3 _initScale;

    void Start()
    {
        _transform = GetComponent<RectTransform>();
        // Captured before the sequence is built, so every loop returns to the scale set in the
        // scene.
        _initScale = _transform.localScale;
        DOTween.Sequence()
                   .Append(DOTween.To(() => _transform.localScale,
                                 value =>
                                 {
                                     _transform.localScale = value;
                                 }, new Vector3(1f,1f), 1f).SetEase(Ease.OutBounce))
                   .Append(DOTween.To(() => _transform.localScale,
                                 value =>
                                 {
                                     _transform.localScale = value;
                                 }, _initScale, 1).SetEase(Ease.InOutSine))
                   .PrependInterval(0.3f)
                   .SetLoops(-1);
    }
}
