/*
 * Gallery first lets a ComingFromBottleScanFalse component with its flag set run. It then builds a
 * CharacterGallery for Ti powered, in Italian, out of bare UI pieces from WorldMapTests. The tests
 * check the image, position, name and text the gallery picks, and the voice clip that starts after
 * a delay and toggles with Pause. They also check the Actios count and bar, which finish and clear
 * the bottle-scan flag with or without an Actios text. The last test drives CharacterUnlocked
 * buttons with a LockedTextPopup and the hero and villain galleries they load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static WorldMapTests;

// Job 11: the hero gallery scene, and the gallery buttons with their locked-text popup.
public class CharacterGalleryTests : GameTest
{
    // A bottle scan's ComingFromBottleScanFalse runs first, then the gallery scene is built for Ti powered.
    static CharacterGallery Gallery(bool withActiosText)
    {
        PPref.Language = "Italian";
        Character.Select("ti");
        Character.Selected.Powered = true;
        Host.Build(() => new GameObject("Bottle").AddComponent<ComingFromBottleScanFalse>().ComingFromBottleScan = true);
        Frames(0.1f);
        return Host.Build(() =>
        {
            AddMusic();
            new GameObject("Language").AddComponent<LanguageController>();
            var gallery = new GameObject("Gallery", typeof(AudioSource)).AddComponent<CharacterGallery>();
            gallery.CharacterImage = UI<Image>();
            gallery.CharacterImages = new[] { new Sprite(), new Sprite(), new Sprite() };
            // Index i sits at (10 * i, 20), so the index 2 used for Ti powered is expected at (20,
            // 20).
            gallery.Positions = Enumerable.Range(0, 3).Select(i => new CharacterGallery.CharactersPositions { Move = true, Position = new Vector2(10 * i, 20) }).ToArray();
            gallery.CharacterName = UI<Text>(); gallery.CharacterText = UI<Text>();
            if (withActiosText)
                (gallery.Actios = UI<Text>()).gameObject.AddComponent<NumberCountTween>();
            gallery.ActiosBar = UI<Image>(); gallery.AudioImage = UI<Image>();
            gallery.AudioOn = new Sprite(); gallery.AudioOff = new Sprite();
            // Only index 2 has a clip; its length of 60 seconds keeps it playing through the
            // checks.
            gallery.LocomotionsLanguage = new CharacterGallery.LocomotionsLanguages { Italian = new[] { null, null, new AudioClip { name = "ti-it", length = 60 } } };
            return gallery;
        });
    }

    [Fact]
    public void GalleryShowsTheHeroAndCountsUpByFiveAfterABottleScan()
    {
        var g = Gallery(true);
        var clip = g.LocomotionsLanguage.Italian[2];
        var voice = g.GetComponent<AudioSource>();
        // For the first half second the voice stays silent; by 1.2 seconds the clip is playing.
        Frames(0.5f);
        Assert.Same(g.CharacterImages[2], g.CharacterImage.sprite);
        Assert.Equal(new Vector2(20, 20), g.CharacterImage.rectTransform.anchoredPosition);
        Assert.Equal(("TI 1", "30 PUNTI ACTIOS"), (g.CharacterName.text, g.Actios.text));
        Assert.Equal("Ti: prima forma.\n\nForte e veloce.\n\nAma lo sport.\n\nTi ti protegge.", g.CharacterText.text);
        Assert.False(voice.isPlaying);
        Frames(0.7f);
        Assert.True(voice.isPlaying && voice.clip == clip);
        // Pause toggles: the first call stops the voice and shows AudioOff, the second resumes it
        // and shows AudioOn.
        g.Pause();
        Assert.True(!voice.isPlaying && g.AudioImage.sprite == g.AudioOff);
        g.Pause();
        Assert.True(voice.isPlaying && g.AudioImage.sprite == g.AudioOn);
        Frames(12);
        // After the count-up the number reads 35, five above the starting 30, and the bottle-scan
        // flag is cleared.
        Assert.True(g.Actios.text == "35 punti actios" && !PPref.ComingFromBottleScan);
        Assert.Equal(0.7f, g.ActiosBar.fillAmount, 3);
    }

    [Fact]
    public void AGalleryWithNoActiosTextStillFillsTheBarAfterABottleScan()
    {
        var g = Gallery(false);
        Frames(5);
        Assert.Empty(Host.Exceptions);
        Assert.Equal(0.7f, g.ActiosBar.fillAmount, 3);
        Assert.False(PPref.ComingFromBottleScan);
    }

    [Fact]
    public void GalleryButtonsOpenHeroOrVillainGalleriesAndThePopupFadesInAndOut()
    {
        LockedTextPopup popup = null;
        // Each call builds a fresh red CharacterUnlocked button and a new popup, kept in popup for
        // the checks.
        CharacterUnlocked Pick(string character) => Host.Build(() =>
        {
            var b = UI<Image>().gameObject.AddComponent<CharacterUnlocked>();
            b.GetComponent<Image>().color = Color.red;
            b.CharacterName = character;
            popup = UI<Image>().gameObject.AddComponent<LockedTextPopup>();
            popup.DoneButtonImage = UI<Image>(); popup.DoneText = UI<Text>(); popup.InfoText = UI<Text>();
            b.PopUp = popup.gameObject;
            return b;
        });
        var hero = Pick("casei2");
        var picture = hero.GetComponent<Image>();
        Frames(0.1f);
        Assert.False(popup.gameObject.activeSelf);

        // What CharacterUnlocked.SetPopUp would do; nothing in the scripts calls it.
        popup.gameObject.SetActive(true);
        popup.InitEffect();
        popup.CharacterImage = picture;
        popup.InitColor = Color.red;
        // Turned white so that its return to red after Done shows InitColor being put back.
        picture.color = Color.white;
        hero.Select();
        // While the popup is open, Select loads no level, and after 2.1 seconds all four popup
        // graphics have faded fully in.
        Frames(2.1f);
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, new Graphic[] { popup.GetComponent<Image>(), popup.DoneButtonImage, popup.DoneText, popup.InfoText }.Select(x => x.color.a));
        Assert.Empty(Host.LoadedLevels);
        popup.Done();
        Assert.False(popup.gameObject.activeSelf);
        Frames(0.6f);
        Assert.Equal(Color.red, picture.color);

        // With the popup closed, the same button loads the hero gallery with "ti2" selected; the
        // villain button loads Villains with "malaktic".
        hero.Select();
        Frames(1.2f);
        Assert.Equal(("PrireraGallery", "ti2"), (Application.loadedLevelName, Character.Selected.Name));
        var villain = Pick("Malactic");
        Frames(0.1f);
        villain.Select();
        Frames(1.2f);
        Assert.Equal(("Villains", "malaktic"), (Application.loadedLevelName, Character.Selected.Name));
    }
}
