/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PackImageCorrector : MonoBehaviour {

	void Start(){
	}

	void Update(){
	}
}
