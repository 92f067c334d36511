/*
 * Counts every started coin in a shared static total, and spins each coin 100 degrees per second
 * once it has first become visible.
 */
using UnityEngine;

public class CoinRotation : MonoBehaviour {
	public bool enable;
	public static int totalCoinCount;
	
	void Start () {
		totalCoinCount++;
	}
	void Update () {
		if(enable == true){
			transform.Rotate(new Vector3(0, 0, Time.deltaTime * 100));
		}
	}
	void OnBecameVisible () {
		enable = true;
	}
}
