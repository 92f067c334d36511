/*
 * Accepts only the first valid character pick: it stores the index in PPref, fades that image in
 * over one second, then loads the Minigame scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MinigameCharacterSelectionController : MonoBehaviour {

	private bool _selected;
	public Image[] Images;

	/// <summary>
	/// An id outside Images matches no index and leaves _selected false, so a later valid pick
	/// still works.
	/// </summary>
	public void CharacterSelection(int id){
		if(_selected)
			return;

		for(int i = 0; i < Images.Length; i ++){
			if(i == id){
				_selected = true;
				PPref.MinigameCharacterSelected = i;
				Images[i].DOFade(1, 1).SetEase(Ease.OutSine).OnComplete(()=> Application.LoadLevel("Minigame"));
			}
		}
	}
}
