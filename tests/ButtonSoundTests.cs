/*
 * Builds a button with three sound components and a ButtonPressedEffect whose sweep image moves
 * over the button's Image mask, then presses it through Host.PointerDown. The sounds play in the
 * order their components were added, and the sweep reaches x 120 within half a second. Once the
 * button is not interactable, a press plays nothing and leaves the sweep where it was put.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 22: button sounds and the press sweep.
public class ButtonSoundTests : GameTest
{
    [Fact]
    public void PressPlaysSoundsAndSweepsOnlyWhileInteractable()
    {
        var clip = (AudioClip)Resources.Load("Sounds/Announcer/Italian/FINALBATALLA1");
        RectTransform effect = null;
        var button = Host.Build(() =>
        {
            new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
            var b = new GameObject("Button", typeof(RectTransform)).AddComponent<Button>();
            b.gameObject.AddComponent<PlayStandardButtonSound>();
            b.gameObject.AddComponent<PlayBackButtonSound>();
            b.gameObject.AddComponent<PlaySound>().SoundToPlay = clip;
            var fx = b.gameObject.AddComponent<ButtonPressedEffect>();
            fx.MaskImg = b.gameObject.AddComponent<Image>();
            fx.MaskImg.rectTransform.sizeDelta = new Vector2(200, 50);
            fx._effect = effect = LanguageTests.Img("Sweep").rectTransform;
            effect.sizeDelta = new Vector2(40, 40);
            return b;
        });
        Host.Step();
        Host.PointerDown(button.gameObject);
        Assert.Equal(new[] { "ButtonSound", "BackButtonSound", "FINALBATALLA1" }, AudioSource.Played);
        Frames(0.1f);
        // A tenth of a second in, the sweep is still partway, between x -119 and -1.
        Assert.InRange(effect.anchoredPosition.x, -119f, -1f);
        Frames(0.4f);
        Assert.Equal(120f, effect.anchoredPosition.x, 3);

        button.interactable = false;
        effect.anchoredPosition = Vector2.zero;
        Host.PointerDown(button.gameObject);
        Frames(0.5f);
        // Still the three sounds from the first press.
        Assert.Equal(3, AudioSource.Played.Count);
        Assert.Equal(Vector2.zero, effect.anchoredPosition);
        Assert.Empty(Host.Exceptions);
    }
}
