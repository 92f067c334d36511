using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills an Image bar from empty to its current fillAmount, or to Percentage when CustomPercentage
/// is set.
/// </summary>
public class ProgressiveBarTween : MonoBehaviour {

    public float TimeToTween = 3f;

    public bool CustomPercentage = false;
    public float Percentage;

    private Image _bar;
    private float _initValue;

    // Use this for initialization
    void Start()
    {
        _bar = gameObject.GetComponent<Image>();

        if (!CustomPercentage)
        {
            // The target is the fillAmount set in the editor, read before the first tween update
            // resets it to 0, over TimeToTween seconds.
            DOTween.To(() => 0, (value) => _bar.fillAmount = value, _bar.fillAmount, TimeToTween).SetEase(Ease.InOutBack);
        }
        else
        {
            // Percentage is in 0 to 100, so 75 gives a fill of 0.75.
            DOTween.To(() => 0, (value) => _bar.fillAmount = value, (Percentage/100), TimeToTween).SetEase(Ease.InOutBack);
        }
    }
}
