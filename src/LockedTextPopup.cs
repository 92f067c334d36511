/*
 * Shows a locked-character notice: InitEffect fades the panel, button and texts in, and Done
 * tweens CharacterImage back to InitColor and hides the popup. CharacterImage and InitColor are
 * hidden from the inspector, so other code sets them before Done runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Locked Text Popup
/// </summary>
public class LockedTextPopup : MonoBehaviour
{
    public Image DoneButtonImage;
    public Text DoneText;
    public Text InfoText;
    [HideInInspector]
    public Image CharacterImage;
    [HideInInspector]
    public Color InitColor;

    public float EffectTime = 2f;
    private Image _image;
    private readonly Color _alphaColor = new Color(1, 1, 1, 0);

    /// <summary>
    /// At start
    /// </summary>
    private void Start()
    {
        _image = GetComponent<Image>();
        // The Image is cached before hiding, and InitEffect uses that cached Image, so Start must
        // have run first.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Clic at done button
    /// </summary>
    public void Done()
    {
        DOTween.To(() => CharacterImage.color, value => CharacterImage.color = value, InitColor, .5f)
            .SetEase(Ease.InOutSine);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Start fade effect
    /// </summary>
    public void InitEffect()
    {
        // Each getter returns transparent white, so every tween runs from alpha 0 to opaque white
        // whatever the graphic's earlier color.
        DOTween.ToAlpha(() => _alphaColor, value => _image.color = value, 1, EffectTime).SetEase(Ease.InOutSine);
        DOTween.ToAlpha(() => _alphaColor, value => DoneButtonImage.color = value, 1, EffectTime).SetEase(Ease.InOutSine);
        DOTween.ToAlpha(() => _alphaColor, value => InfoText.color = value, 1, EffectTime).SetEase(Ease.InOutSine);
        DOTween.ToAlpha(() => _alphaColor, value => DoneText.color = value, 1, EffectTime).SetEase(Ease.InOutSine);
    }
}
