/*
 * On Start, raises the referenced canvas's sortingOrder by one.
 */
using UnityEngine;

public class ChangeCanvasOrderAtBegining : MonoBehaviour
{
	public Canvas C;
	void Start()
	{
		C.sortingOrder++;
	}
}
