/*
 * Animates a UI arrow hint that nudges sideways in an endless loop until Vanish fades it out.
 * Vanish records the dismissal in PPref.MapArrow, so later starts destroy the arrow at once. Start
 * reads the RectTransform and its starting x, which each loop returns to.
 */
using UnityEngine;

using DG.Tweening;

public class ArrowMap : MonoBehaviour
{
    private RectTransform _transform;
    private float _initXPos;

    public UnityEngine.UI.Image Img;

    void Start()
    {
        // The arrow is removed if it was already dismissed or if the player reached the world
        // without a card, and then sets up no tween.
        if (PPref.MapArrow || PPref.ComingWorldWithNoCard){
            GameObject.Destroy(this.gameObject);
            return;
        }

        _transform = GetComponent<RectTransform>();
        _initXPos = _transform.anchoredPosition.x;

        // After a 0.3 s pause, each loop bounces the arrow 50 units right over 0.75 s, then eases
        // it back to the starting x over 1 s; SetLoops(-1) repeats this forever.
        DOTween.Sequence()
                   .Append(DOTween.To(() => _transform.anchoredPosition,
                                 value =>
                                 {
                                     _transform.anchoredPosition = value;
                                 }, _transform.anchoredPosition + new Vector2(50, 0f), 0.75f).SetEase(Ease.OutBounce))
                   .Append(DOTween.To(() => _transform.anchoredPosition,
        value =>
        {
            _transform.anchoredPosition = value;
        }, new Vector2(_initXPos, _transform.anchoredPosition.y), 1).SetEase(Ease.InOutSine))
                   .PrependInterval(0.3f)
                   .SetLoops(-1);
        }

        /// <summary>
        /// Only the first call fades the arrow, because later calls see the flag already set and
        /// return; the object is destroyed when the one-second fade to zero alpha ends.
        /// </summary>
        public void Vanish(){
            if (PPref.MapArrow){
                return;
            }


        Debug.Log("done");
        DOTween.ToAlpha(() => Img.color,
                        value =>
                        {
                            Img.color = value;
                        },0f,1f).SetEase(Ease.InOutSine).OnComplete(() => {
                            Destroy(this.gameObject);    
                        });

        PPref.MapArrow = true;
    }
}
