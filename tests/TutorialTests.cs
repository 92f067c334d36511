/*
 * Covers three pieces of tutorial UI. The first is TutorialController, whose AlphaOn fades to one
 * page and shows the Okay button only on the last page; its gallery receives the image set chosen
 * by the stored location and language. The second is TutorialPopupScan, whose popup opens at once
 * and closes some time after Hide. The third is CounterPopup with CounterHidePopup: the hider
 * switches the popup off during the first frames, then the popup appears near 50 s unless Figthing
 * is set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 18: the tutorial pages with their Okay button and photo gallery, the scan tutorial popup and the
// counter popups.
public class TutorialTests : GameTest
{
    /// <summary>
    /// Ui returns a new object with that name and a T component added to it.
    /// </summary>
    static T Ui<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    [Fact]
    public void PagesFadeOkayShowsOnTheLastPageAndTheGalleryGetsTheCountrysPhotos()
    {
        PPref.Localation = "Switzeland";
        PPref.Language = "French";
        var swissFrench = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        var tut = Host.Build(() =>
        {
            var t = Ui<TutorialController>("Tutorial");
            t.Images = new[] { Ui<Image>("P0"), Ui<Image>("P1"), Ui<Image>("P2") };
            t.OkayButton = Ui<Button>("Okay");
            t.OkayImage = t.OkayButton.gameObject.AddComponent<Image>();
            t.OkayText = Ui<Text>("OkayText");
            t._playBackButton = t.OkayButton.gameObject.AddComponent<PlayBackButtonSound>();
            t._buttonEffect = t.OkayButton.gameObject.AddComponent<ButtonPressedEffect>();
            t.Uniflow = Ui<UniflowGallery>("Gallery");
            // Only the SwiFre entry is filled, and the Switzeland location with French selects it,
            // so the gallery must receive exactly these four textures.
            t.TutorialImages = new TutorialController.TutoImg { SwiFre = new TutorialController.TutoImgSub { Images = swissFrench } };
            return t;
        });
        Assert.Equal(swissFrench, tut.Uniflow.photoList);
        // At start the first page is opaque, and the other pages and the Okay image are
        // transparent.
        Assert.Equal(new[] { 1f, 0f, 0f }, tut.Images.Select(i => i.color.a));
        Assert.Equal(0f, tut.OkayImage.color.a);

        // Page 2 is the last of three, so after 0.4 s the Okay image and text are both at full
        // alpha and the button, its sound and its press effect are enabled.
        tut.AlphaOn(2);
        Frames(0.4f);
        Assert.Equal(new[] { 0f, 0f, 1f }, tut.Images.Select(i => i.color.a));
        Assert.Equal(2f, tut.OkayImage.color.a + tut.OkayText.color.a);
        Assert.True(tut.OkayButton.enabled && tut._buttonEffect.enabled && tut._playBackButton.enabled);

        // Going back to page 1 fades Okay out again and disables all three of its components.
        tut.AlphaOn(1);
        Frames(0.4f);
        Assert.Equal(new[] { 0f, 1f, 0f }, tut.Images.Select(i => i.color.a));
        Assert.Equal(0f, tut.OkayImage.color.a);
        Assert.False(tut.OkayButton.enabled || tut._buttonEffect.enabled || tut._playBackButton.enabled);

        var scan = Host.Build(() =>
        {
            var s = Ui<TutorialPopupScan>("ScanTutorial");
            s.B = Ui<Button>("Scan");
            (s.Popup = new GameObject("Popup")).SetActive(false);
            return s;
        });
        // The popup is active at once after Show. After Hide it is still up at 0.5 s and gone by
        // 0.7 s.
        scan.Show();
        Assert.True(scan.Popup.activeSelf && !scan.B.interactable);
        scan.Hide();
        Frames(0.5f);
        Assert.True(scan.Popup.activeSelf);
        Frames(0.2f);
        Assert.True(!scan.Popup.activeSelf && scan.B.interactable);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// The CounterHidePopup is a separate object but points at the same PopUp, which starts
    /// inactive; fighting is copied into Figthing.
    /// </summary>
    CounterPopup BuildCounters(bool fighting)
    {
        return Host.Build(() =>
        {
            var c = Ui<CounterPopup>("Counter");
            c.Figthing = fighting;
            (c.PopUp = new GameObject("PopUp")).SetActive(false);
            Ui<CounterHidePopup>("Hider").PopupConexion = c.PopUp;
            return c;
        });
    }

    [Fact]
    public void CounterPopupShowsAfter50SecondsAndTheHiderKeepsItOffFor25Frames()
    {
        CounterPopup counter = BuildCounters(false);
        // At 0.2 s the hider still turns the popup off within one step; a second later it no
        // longer does.
        Frames(0.2f);
        counter.PopUp.SetActive(true);
        Host.Step();
        Assert.False(counter.PopUp.activeSelf);
        Frames(1);
        counter.PopUp.SetActive(true);
        Host.Step();
        Assert.True(counter.PopUp.activeSelf);

        counter.PopUp.SetActive(false);
        // The popup appears between about 49.2 s and 50.2 s after Build.
        Frames(48);
        Assert.False(counter.PopUp.activeSelf);
        Frames(1);
        Assert.True(counter.PopUp.activeSelf);
    }

    [Fact]
    public void CounterPopupStaysHiddenWhileFighting()
    {
        CounterPopup counter = BuildCounters(true);
        // With Figthing set, the popup is still hidden after 52 s.
        Frames(52);
        Assert.False(counter.PopUp.activeSelf);
    }
}
