/*
 * Scales a UI element uniformly to FinalScale after DelayTime seconds, either once or looping
 * forever.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(RectTransform))]
public class ScaleProTween : MonoBehaviour
{

    public float EffectTime = 2f;
    public float FinalScale = 2f;
    public Ease EaseType = Ease.InOutSine;
    public LoopType LoopType = LoopType.Yoyo;

    public float DelayTime = 0f;
    public bool Loop = false;

    IEnumerator Start()
    {
         RectTransform rect = GetComponent<RectTransform>();

        // Both branches wait here first, so a zero delay still defers the tween by one frame.
        yield return  new WaitForSeconds(DelayTime);

        if (Loop)
        {
            // Infinite loops with the default Yoyo type swing back and forth between the starting
            // scale and FinalScale. For example, 1 to 2 and back, every 2 seconds each way.
            rect.DOScale(Vector3.one*FinalScale, EffectTime).SetEase(EaseType).SetLoops(-1, LoopType);
        }
        else
        {
            rect.DOScale(Vector3.one * FinalScale, EffectTime).SetEase(EaseType);
        }

    }
}
