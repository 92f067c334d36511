/*
 * Pops a UI Image into place by tweening its scale from StartScale down to the scale set in the
 * editor.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScaleTween : MonoBehaviour {

    public float StartScale = 2f;
    public float Time = 1f;

    public Ease EaseEffect = Ease.InOutSine;

    private Vector3 _initScale;
    private Vector3 _finalScale;
    private Image _image;
    void Start()
    {
        _initScale = new Vector3(StartScale, StartScale, 1);
        // The editor scale is read before any change, so it becomes the end value. The start value
        // fixes z at 1.
        _finalScale = transform.localScale;

        _image = GetComponent<Image>();

        // The getter always returns _initScale, so the tween starts from StartScale. The Image
        // must exist to reach its transform.
        DOTween.To(()=> _initScale, (value)=> _image.transform.localScale = value, _finalScale, Time).SetEase(EaseEffect);
    }
}
