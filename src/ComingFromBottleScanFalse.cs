/*
 * On Start, copies the inspector flag into PPref.ComingFromBottleScan.
 */
using UnityEngine;

public class ComingFromBottleScanFalse : MonoBehaviour
{
	public bool ComingFromBottleScan;
	void Start ()
	{
		PPref.ComingFromBottleScan = ComingFromBottleScan;
	}
}
