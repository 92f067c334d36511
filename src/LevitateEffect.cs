/*
 * Makes an object float up and down forever in world space, Amount units above its starting
 * height, taking Duration seconds each way.
 */
using DG.Tweening;
using UnityEngine;

public class LevitateEffect : MonoBehaviour {

    public float Amount = 30f;
    public float Duration = 3f;
    private float _initY;

    void Start()
    {
        _initY = transform.position.y;

        // Yoyo looping plays the rise and then reverses it, so the object returns to _initY each
        // cycle.
        DOTween.Sequence().Append(transform.DOMoveY(_initY  + Amount, Duration).SetEase(Ease.OutSine))
            .SetLoops(-1, LoopType.Yoyo);
    }
}
