/*
 * Copies a TextMesh's text into the UI Text on this object every frame.
 */
using UnityEngine;

public class CopyTextFix : MonoBehaviour
{
    public TextMesh TextToCopy;

    private UnityEngine.UI.Text _t;

    void Start()
    {
        _t = GetComponent<UnityEngine.UI.Text>();
    }

    void Update()
    {
        _t.text = TextToCopy.text;
    }
}
