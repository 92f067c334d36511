/*
 * On screens under 3.1 inches tall, sets PPref.MobileVersion and applies each ToChange entry's
 * opted-in overrides; otherwise it clears the flag. Objects with a RectTransform can get scale,
 * anchored position, size and text max size changes, while other objects get only scale and local
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileVersionChanges : MonoBehaviour {

	[System.Serializable]
	public class ToChange{
		public string ObjectName;
		public GameObject Object;
		public bool ChangeScale;
		public Vector3 Scale = new Vector3(1, 1, 1);
		public bool ChangePosition;
		public Vector2 Position;
		public bool ChangeWidthHeight;
		public Vector2 WidhtHeight;
		public bool ChangeMaxSize;
		public int MaxSize;
	}
	public ToChange[] GameObjectsToChange;
	public Text One;
	public Text Two;
	public Text Three;

	void Awake(){
		// Pixel height divided by dots per inch gives inches, e.g. 1920 px at 480 dpi is 4 inches,
		// which keeps the normal layout. A dpi of 0 makes this infinity, which also skips the
		// changes.
		float screenInches = (Screen.height / Screen.dpi);

		if(screenInches < 3.1f){
			PPref.MobileVersion = true;
			
			foreach(ToChange tc in GameObjectsToChange){
				if(tc.Object.GetComponent<RectTransform>() != null){
					RectTransform rt = tc.Object.GetComponent<RectTransform>();

					if(tc.ChangeScale)
						rt.localScale = tc.Scale;

					if(tc.ChangePosition)
						rt.anchoredPosition = tc.Position;

					if(tc.ChangeWidthHeight)
						rt.sizeDelta = tc.WidhtHeight;

					// ChangeMaxSize needs a Text component on the same object.
					if(tc.ChangeMaxSize)
						rt.GetComponent<Text>().resizeTextMaxSize = tc.MaxSize;
				} else {
					Transform t = tc.Object.GetComponent<Transform>();

					if(tc.ChangeScale)
						t.localScale = tc.Scale;

					// Position is a Vector2, so the local Z becomes 0.
					if(tc.ChangePosition)
						t.localPosition = tc.Position;
				}
			}
		} else
			PPref.MobileVersion = false;
	}
}
