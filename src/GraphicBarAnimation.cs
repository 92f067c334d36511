/*
 * Animates an Image's fill to random levels forever, like a live bar graph. Each cycle tweens to a
 * new random target, waits the tween's length, then starts the next cycle.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GraphicBarAnimation : MonoBehaviour {

    private Image _bar;
    private float _previousValue;

    void Start()
    {
        _bar = GetComponent<Image>();
        StartCoroutine(Animate());
    }

    IEnumerator Animate()
    {
        float rndValue = UnityEngine.Random.Range(0f, 1f);
        float rndTime = UnityEngine.Random.Range(0.5f, 4f);

        // The getter returns the previous target, not the current fill, so each tween starts
        // exactly where the last one ended. The first starts from 0.
        DOTween.To(()=> _previousValue, (value) => _bar.fillAmount = value , rndValue, rndTime).SetEase(Ease.InOutBack);

        yield return new WaitForSeconds(rndTime);

        _previousValue = rndValue;

        // A fresh coroutine starts every cycle; the loop stops only when the object is disabled or
        // destroyed.
        StartCoroutine(Animate());

    }
}
