/*
 * At Start, swaps the menu logo for the sprite matching PPref.Localation; any other value keeps
 * the sprite set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Logo Menu Controller
/// </summary>
public class LogoMenuController : MonoBehaviour
{
    public Image Logo;
    public Sprite BelgiumLogo;
    public Sprite SwitzerlandLogo;
    public Sprite SpainLogo;

    /// <summary>
    /// At start
    /// </summary>
    private void Start()
    {
        switch (PPref.Localation)
        {
            case "Belgium":
                {
                    Logo.sprite = BelgiumLogo;
                    break;
                }
            // Spelled as LanguageScreenController stores it.
            case "Switzeland":
                {
                    Logo.sprite = SwitzerlandLogo;
                    break;
                }
            case "Spain":
                {
                    Logo.sprite = SpainLogo;
                    break;
                }
        }
    }
}
