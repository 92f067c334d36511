/*
 * Rotates an object about z by random amounts with random pauses, looping forever. The starting x
 * and y angles are kept fixed so only the z axis changes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class RotateTween : MonoBehaviour {

    private Vector3 _initRotation;
	// Use this for initialization
	void Start () {
        // Captured once so every later target reuses the original x and y. This keeps a tilted
        // object from drifting on those axes.
        _initRotation = transform.eulerAngles;
        Rotate();
	}

    /// <summary>
    /// Public, and each call starts its own turn-wait-turn chain. Calling it from outside adds
    /// another concurrent loop rather than restarting the current one.
    /// </summary>
    public void Rotate()
    {
        var rot = UnityEngine.Random.Range(-100, 100);
        var sign = UnityEngine.Random.Range(-1,1);

        if (sign > 0)
        {
            // The new z is the current z plus a random offset of −100 to 99 degrees, reached in
            // 0.7 s by the shortest path.
            transform.DORotate(new Vector3(_initRotation.x, _initRotation.y, transform.eulerAngles.z + rot), 0.7f, RotateMode.Fast).SetEase(Ease.InSine).OnComplete(() =>
            {
                StartCoroutine(Wait());
            });

        }
        else
        {
            transform.DORotate(new Vector3(_initRotation.x, _initRotation.y, transform.eulerAngles.z - rot), 0.7f, RotateMode.Fast).SetEase(Ease.InSine).OnComplete(() =>
            {
                StartCoroutine(Wait());
            });
        }

    }

    IEnumerator Wait()
    {
        // Waits 0.3 to 2 seconds, then turns again, keeping the cycle going.
        yield return new WaitForSeconds(UnityEngine.Random.Range(.3f,2f));
        Rotate();
    }
}
