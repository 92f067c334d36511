/*
 * Sets a flag that NoCardWorldController reads and clears when the world map opens.
 */
using UnityEngine;

public class ComingWorldNoCard : MonoBehaviour {

	public void NoCard()
	{
		PPref.ComingWorldWithNoCard =  true;
	}
	
}
