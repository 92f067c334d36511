/*
 * On Start, copies the inspector flag into PPref.BrindisFromScanCharacterScene.
 */
using UnityEngine;

public class BrindisCardFrom : MonoBehaviour
{
	public bool CharacterScanScene;

	void Start()
	{
		PPref.BrindisFromScanCharacterScene = CharacterScanScene;
	}
}
