/*
 * Runs the language choice screen. Start clears the selection flags and, for a Switzerland or
 * Belgium setup, stores the location and relabels the second option. LanguageSelect saves the
 * choice, marks it selected and goes to Menu through the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Language Screen Contoller
/// </summary>
public class LanguageScreenController : MonoBehaviour
{
    public bool GermanyAustria;
    public bool Switzeland;
    public bool Belgium;
    public Text SecondButtonText;
    public Text SecondText;

    /// <summary>
    /// At start, 
    /// </summary>
    private void Start()
    {
        PPref.LanguageSelected = false;
        PPref.LanguageCanChange = false;
        // Switzeland is tested first, so it wins if both flags are set; with neither, Localation
        // and labels are left unchanged.
        if (Switzeland)
        {
            // LogoMenuController matches this same spelling to pick its logo.
            PPref.Localation = "Switzeland";
            SecondButtonText.text = "DEUTSCH";
            SecondText.text = "WÄHLEN SIE IHRE SPRACHE";
        }
        else if (Belgium)
        {
            PPref.Localation = "Belgium";
            SecondButtonText.text = "DUTCH";
            SecondText.text = "SELECTEER UW TAAL";
        }
    }

    /// <summary>
    /// On Clic in language, select language
    /// </summary>
    /// <param name="langNum">Language number</param>
    public void LanguageSelect(int langNum)
    {
        switch (langNum)
        {
            case 0:
                {
                    PPref.Language = "French";
                    break;
                }
            case 1:
                {
                    // With neither flag set, PPref.Language keeps its old value, yet
                    // LanguageSelected still becomes true.
                    if (Switzeland) PPref.Language = "Germany Swe";
                    if (Belgium) PPref.Language = "Flemish";
                    break;
                }
        }
        PPref.LanguageSelected = true;
        LoadLevel.Load("Menu");
    }
}
