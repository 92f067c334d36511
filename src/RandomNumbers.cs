/*
 * Shows a flickering string of random digits in a Text, regenerated after random short delays.
 * With Finite set, two iTween value tweens raise both delay bounds toward 1 second over
 * TimeToFinish. A coroutine then sets _finish, which stops the flicker on its next cycle.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RandomNumbers : MonoBehaviour
{
    public float ChangeSpeedMin;
    public float ChangeSpeedMax = 0.05f;
    public float TimeToFinish = 3;
    public bool Finite = false;

    private bool _finish;

    private Text _text;
    void Awake()
    {
        _text = GetComponent<Text>();
        // The flicker starts in Awake, before the finite tweens are set up, using the inspector
        // bounds at first.
        StartCoroutine(GenerateNumber());

        if (Finite)
        {
            StartCoroutine(FinishAnimation());
            // One tween raises ChangeSpeedMax and the other ChangeSpeedMin, both ending at 1, so
            // the interval between changes grows toward 1 second.
            iTween.ValueTo(gameObject, iTween.Hash("from", ChangeSpeedMax, "to", 1, "time", TimeToFinish, "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInSine));
            iTween.ValueTo(gameObject, iTween.Hash("from", ChangeSpeedMin, "to", 1, "time", TimeToFinish, "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBackMin", "easetype", iTween.EaseType.easeInSine));
        }
 


    }

    IEnumerator GenerateNumber()
    {
        // Fourteen characters are built each time. Each position is '0' more often than any other
        // digit (see GetNumber).
        _text.text = "" + 
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber() + "" +
                     GetNumber();

        // The float overload is inclusive of both ends. With the defaults 0 and 0.05, a new string
        // appears at most every 0.05 s, and the wait grows toward 1 s as the tweens run.
        float rnd = UnityEngine.Random.Range(ChangeSpeedMin, ChangeSpeedMax);

        yield return new WaitForSeconds(rnd);

        // Once _finish is set, no further cycle is scheduled, and the last string stays on screen.
        if (!_finish)
        {
            StartCoroutine(GenerateNumber());
        }
        
    }
    /// <summary>
    /// iTween finds these callbacks by the method names given in the Hash, so renaming a method
    /// silently stops its bound from changing.
    /// </summary>
    void tweenOnUpdateCallBack(float newValue)
    {
        ChangeSpeedMax = newValue ;
    }
    void tweenOnUpdateCallBackMin(float newValue)
    {
        ChangeSpeedMin = newValue;
    }


    IEnumerator FinishAnimation()
    {

        yield return new WaitForSeconds(TimeToFinish);
        // Set when the delay-bound tweens should also be finishing, since both use TimeToFinish.
        _finish = true;
    }
    public char GetLetter()
    {
        // The int overload excludes the max, giving 0 to 25, which maps to 'a' through 'z'.
        int rnd = UnityEngine.Random.Range(0, 26);
        return (char) ('a' + rnd);
    }

    public char GetNumber()
    {
        // A coin flip: 0 picks a random digit 0–9, and 1 returns '0'. So '0' comes up with chance
        // 0.5 + 0.05 = 0.55 and each other digit with 0.05.
        int num = UnityEngine.Random.Range(0, 2);
        if (num == 0)
        {
            int rnd = UnityEngine.Random.Range(0,10);
            return (char) ('0' + rnd);
        }

            
        return '0';
    }
}
