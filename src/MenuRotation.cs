/*
 * Rotates the object forever: each five-second tween to a random Z angle calls Rotate again when
 * it completes.
 */
using UnityEngine;
using DG.Tweening;

public class MenuRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Rotate();
	}

	private void Rotate(){
		float rotation = Random.Range(-100, 100);
		transform.DORotate(new Vector3(0, 0, rotation), 5).SetEase(Ease.InOutQuad).OnComplete(Rotate);
	}
}
