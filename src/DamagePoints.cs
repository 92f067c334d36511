using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Floats a damage number upward while fading it, then removes it.
/// </summary>
public class DamagePoints : MonoBehaviour
{
    /*
	 This scrpt only move de text from player or enemy
	 */

    void Start()
    {
        // Rises 25 world units over 2 seconds with a cubic ease-out, so the motion slows toward
        // the top.
        transform.DOMoveY(transform.position.y + 25f, 2).SetEase(Ease.OutCubic);
        GetComponent<Text>().CrossFadeAlpha(0, 2f, false);
        // Destroyed after 3 seconds, one second after the 2 second fade ends, so the text is
        // already invisible when it goes.
        Destroy(gameObject, 3);

    }
}
