/*
 * Localizes button images on Start by choosing the Flemish, French or Spanish sprite array from
 * PPref.Language and giving image i the sprite at index i.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBattleController : MonoBehaviour
{
    public Sprite[] Fl;
    public Sprite[] Fr;
    public Sprite[] Sp;

    public Image[] ButtonsImages;

	// Use this for initialization
	private void Start()
	{
	    // Any other language value leaves the sprites as they are in the scene. The chosen array
	    // needs at least as many entries as ButtonsImages.
	    switch (PPref.Language)
	    {
	        case "Flemish":
	            for (int i = 0; i < ButtonsImages.Length; i++)
	            {
	                ButtonsImages[i].sprite = Fl[i];
	            }
	            break;

	        case "French":
	            for (int i = 0; i < ButtonsImages.Length; i++)
	            {
	                ButtonsImages[i].sprite = Fr[i];
	            }
	            break;

	        case "Spanish":
	            for (int i = 0; i < ButtonsImages.Length; i++)
	            {
	                ButtonsImages[i].sprite = Sp[i];
	            }
	            break;
	    }
	}
}
