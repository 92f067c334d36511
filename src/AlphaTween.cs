/*
 * Fades the attached UI element in from transparent to full opacity when it starts. IsText chooses
 * whether the Image or the Text on the same object is faded, so that component must exist.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AlphaTween : MonoBehaviour {

    public float Time = 1f;
    public bool IsText = false;

    public Ease EaseEffect = Ease.InOutSine;

    private Image _image;
    private Text _text;
    private Color _initColor;

    void Start()
    {
        if (!IsText)
        {
            _image = GetComponent<Image>();
            // Subtracting (0,0,0,1) lowers alpha by one, so an opaque colour starts fully
            // transparent; DOFade then tweens alpha up to 1 over Time seconds with EaseEffect.
            _image.color -= new Color(0, 0, 0, 1);
            _image.DOFade(1, Time).SetEase(EaseEffect);
        }
        else
        {
            _text = GetComponent<Text>();
            _text.color -= new Color(0, 0, 0, 1);
            _text.DOFade(1, Time).SetEase(EaseEffect);            
        }
    }
}
