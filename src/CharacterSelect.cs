/*
 * Lets a UI event select a character by name.
 */
using UnityEngine;

public class CharacterSelect : MonoBehaviour {

	public void Select (string name)
    {
        Character.Select(name);
	}
}
