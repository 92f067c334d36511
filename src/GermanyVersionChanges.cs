/*
 * Applies layout changes only in the German-language builds. When PPref.Language is "Germany" or
 * "Germany Swe", it can move Object and turn on its Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GermanyVersionChanges : MonoBehaviour {

    public GameObject Object;
    public bool ChangePosition;
    public Vector2 PositionToChange;

    public bool SetActive;

	void Start ()
	{
	    if (PPref.Language == "Germany" || PPref.Language == "Germany Swe")
	    {
	        if (ChangePosition)
	        {
	            Object.GetComponent<RectTransform>().anchoredPosition = PositionToChange;
	        }
            
            if (SetActive)
	        {
	            // Only the Text component is enabled, not the GameObject, so Object must already
	            // be active and must carry a Text when SetActive is checked.
	            Object.GetComponent<Text>().enabled = true;

	        }
        }
    }
}
