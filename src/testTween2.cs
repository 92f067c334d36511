/*
 * Plays a press feedback on Boto: it shrinks to 90% and then tints its Image red, one step after
 * the other.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class testTween2 : MonoBehaviour {

    public Transform Boto;
    public float Duration = 0.2f;

    public void BotoTween()
    {

        Image BotoI = Boto.GetComponent<Image>();



        Sequence BotoSequence = DOTween.Sequence();
        // SetLoops(1, Yoyo) plays the scale once with no return, so Boto stays at 0.9 and red.
        // Each call builds a new sequence from whatever state it is in.
        BotoSequence.Append( Boto.DOScale(Vector3.one * .9f, Duration).SetLoops(1, LoopType.Yoyo).SetEase(Ease.OutSine)).Append(DOTween.To(()=> BotoI.color, (value)=> BotoI.color = value ,  Color.red, Duration).SetEase(Ease.OutSine) );

    }

}
