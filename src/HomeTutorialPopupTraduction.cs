/*
 * At Start, fills the sibling Text with each key's translation, separated by blank lines: keys A
 * and B give A's text, two line breaks, then B's text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Home Tutorial Popup Traduction
/// </summary>
public class HomeTutorialPopupTraduction : MonoBehaviour
{
    public string[] Keys;
    private Text _text;

    // <summary>
    /// At start, 
    /// </summary>
    private void Start()
    {
        _text = GetComponent<Text>();
        _text.text = "";
        for (int i = 0; i < Keys.Length; i++)
        {
            _text.text += LanguageManager.GetText(Keys[i]);
            if (i < Keys.Length - 1)
            {
                _text.text += "\n\n";
            }
        }
    }
}
