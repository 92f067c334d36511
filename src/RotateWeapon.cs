using UnityEngine;

public class RotateWeapon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // A new random yaw of up to 360° is applied every frame, so the rotation looks erratic
        // rather than smooth.
        float angleZ = Random.Range(-0f, 360f);
        transform.Rotate(0f, angleZ, 0);
	}
}
