/*
 * Forwards each trigger entry to DetectCollision on this object or its ancestors.
 */
using UnityEngine;

public class ColliderDetect : MonoBehaviour {

	void Start () {
	
	}
	
	void OnTriggerEnter(Collider col){
		SendMessageUpwards("DetectCollision", col);
	}
}
