/*
 * Toggles a panel between its starting width and FinalWidth with DOTween, swings an arrow graphic
 * and sets the minigame button's interactable state opposite to the panel's open state. Start
 * records the initial size, so ChangeState needs Start to have run first, and NoInteractable
 * blocks every toggle.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MapCharacterPanelController : MonoBehaviour {

	public RectTransform Arrows;
	public Button MinigameButton;
	public float FinalWidth = 920;
	[HideInInspector]
	public bool Opened;
	[HideInInspector]
	public bool NoInteractable;

	/// <summary>
	/// Captured in Start; closing tweens the width back to _initWidth, and both tweens hold the
	/// height at _initHeight.
	/// </summary>
	private float _initWidth;
	private float _initHeight;
	private RectTransform _transform;

	void Start(){
		_transform = GetComponent<RectTransform>();

		_initWidth = _transform.sizeDelta.x;
		_initHeight = _transform.sizeDelta.y;
	}

	public void ChangeState(){
		if(NoInteractable) return;
		if(!Opened){
			Opened = true;
			// The tween starts from the current width, so a toggle during a running tween
			// continues from wherever the panel is, over 1.5 s with a bouncing ease.
			DOTween.To(()=> new Vector2(this._transform.sizeDelta.x, this._initHeight), value => { _transform.sizeDelta = value; }, new Vector2(FinalWidth, _initHeight), 1.5f).SetEase(Ease.OutBounce);

			// Opening turns the arrow's Z rotation to 0 and closing turns it to -180, each over 2
			// s with an elastic ease.
			DOTween.To(()=> Arrows.rotation, 
			           value => { Arrows.rotation = value; }, 
			           new Vector3(Arrows.rotation.x, Arrows.rotation.y, 0), 2).SetEase(Ease.OutElastic);

			MinigameButton.interactable = false;
		} else {
			Opened = false;
			DOTween.To(()=> new Vector2(this._transform.sizeDelta.x, this._initHeight), value => { _transform.sizeDelta = value; }, new Vector2(_initWidth, _initHeight), 1.5f).SetEase(Ease.OutBounce);

			DOTween.To(()=> Arrows.rotation, 
			           value => { Arrows.rotation = value; }, 
			           new Vector3(Arrows.rotation.x, Arrows.rotation.y, -180), 2).SetEase(Ease.OutElastic);
			
			MinigameButton.interactable = true;
		}
	}
}
