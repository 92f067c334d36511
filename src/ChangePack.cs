/*
 * On Start, swaps in the Austria pack sprite and resizes the image to it, but only when both the
 * Austria flag and the Germany location are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePack : MonoBehaviour
{
    public Sprite AustriaPack;
    public Image Img;

    // Use this for initialization
    private void Start()
    {
        if (PPref.AustriaVersion && PPref.Localation == "Germany")
        {
            Img.sprite = AustriaPack;
            Img.SetNativeSize();
        }
    }
}
