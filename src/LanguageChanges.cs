/*
 * Applies layout overrides for one language in Awake: only when the saved PPref.Language equals
 * Language does each listed object get the scale, position, size or maximum font size whose flag
 * is set. Objects with a RectTransform take anchored position and size; others take only scale and
 * local position.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Language changes
/// </summary>
public class LanguageChanges : MonoBehaviour
{
    public string Language;
    public ToChange[] GameObjectsToChange;

    [System.Serializable]
    public class ToChange
    {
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

    /// <summary>
    /// Awake, change scale or position
    /// </summary>
    private void Awake()
    {
        if (PPref.Language != Language) return;
        foreach (ToChange toChage in GameObjectsToChange)
        {
            // Without a RectTransform, ChangeWidthHeight and ChangeMaxSize have no effect.
            if (toChage.Object.GetComponent<RectTransform>() != null)
            {
                var rectransForm = toChage.Object.GetComponent<RectTransform>();
                if (toChage.ChangeScale) rectransForm.localScale = toChage.Scale;
                if (toChage.ChangePosition) rectransForm.anchoredPosition = toChage.Position;
                if (toChage.ChangeWidthHeight) rectransForm.sizeDelta = toChage.WidhtHeight;
                // Reads the Text on the same object, so this flag needs one there.
                if (toChage.ChangeMaxSize) rectransForm.GetComponent<Text>().resizeTextMaxSize = toChage.MaxSize;

            }
            else
            {
                var transformEle = toChage.Object.GetComponent<Transform>();
                if (toChage.ChangeScale) transformEle.localScale = toChage.Scale;
                // The two-part Position becomes a local position with z set to 0.
                if (toChage.ChangePosition) transformEle.localPosition = toChage.Position;
            }
        }
    }
}
