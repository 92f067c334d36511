/*
 * Keeps an object turning about its z axis by random amounts, pausing a random time between turns.
 * The turn, its completion callback and the wait coroutine call each other in an endless loop.
 */
using System;
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class RandomRotationTween : MonoBehaviour {


	void Start () {
        Rotate();
	}

    private void Rotate()
    {
        // The int overload excludes the max, so the turn is −100 to 99 degrees and can already go
        // either way.
        var rot = UnityEngine.Random.Range(-100, 100);
        var sign = UnityEngine.Random.Range(-1,1);

        if (sign > 0)
        {
            // The target is an absolute angle built from the current z. RotateMode.Fast takes the
            // shortest path there in 0.7 s.
            transform.DORotate(new Vector3(0, 0, transform.eulerAngles.z + rot), 0.7f, RotateMode.Fast).SetEase(Ease.InSine).OnComplete(() =>
            {
                StartCoroutine(Wait());
            });

        }
        else
        {
            transform.DORotate(new Vector3(0, 0, transform.eulerAngles.z - rot), 0.7f, RotateMode.Fast).SetEase(Ease.InSine).OnComplete(() =>
            {
                StartCoroutine(Wait());
            });
        }

    }

    IEnumerator Wait()
    {
        // Pauses 0.3 to 2 seconds before the next turn.
        yield return new WaitForSeconds(UnityEngine.Random.Range(.3f,2f));
        Rotate();
    }
}
