/*
 * Logs the current screen width to the console every frame; Start does nothing.
 */
using UnityEngine;

public class MapPositionTest : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		Debug.Log("Width: " + Screen.width);	
	}
}
