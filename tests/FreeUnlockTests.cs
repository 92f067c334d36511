/*
 * Drives BrindisController, the screen that grants one free unlock. Brindis first runs
 * BrindisCardFrom with the scan-scene flag and then builds the controller with its frames, widgets
 * and done button. Tests choose a frame with FrameChanger and then confirm or leave through GoTo.
 * They check which character gets unlocked, what PPref saves, that the earlier selection comes
 * back, and which levels load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static WorldMapTests;

// Job 12: the free unlock (Brindis) screen; frames 0..5 are MEL, AC, TI, TI2, AC2, MEL2.
public class FreeUnlockTests : GameTest
{
    // The card scene's BrindisCardFrom runs first, then the Brindis scene is built.
    static BrindisController Brindis(bool fromScanScene)
    {
        // Italian makes the name and Actios texts read "Ti 2" and "35 punti actios".
        PPref.Language = "Italian";
        Host.Build(() => new GameObject("CardScene").AddComponent<BrindisCardFrom>().CharacterScanScene = fromScanScene);
        Frames(0.1f);
        // Registers the Loading level that the return trip goes through before the destination
        // level.
        RegisterLoading();
        return Host.Build(() =>
        {
            new GameObject("Language").AddComponent<LanguageController>();
            var b = new GameObject("Brindis").AddComponent<BrindisController>();
            b.Goto = UI<GoTo>();
            b.FrameOff = new Sprite(); b.FrameOn = new Sprite();
            b.CharacterImage = UI<Image>(); b.ActiosBar = UI<Image>(); b.CharacterName = UI<Text>(); b.CharacterActios = UI<Text>();
            // All four detail widgets start hidden, so the tests can see which ones the controller
            // turns on after a frame is chosen.
            b.CharacterImage.enabled = b.ActiosBar.enabled = b.CharacterName.enabled = b.CharacterActios.enabled = false;
            b.FrameImage = Enumerable.Range(0, 6).Select(i => UI<Image>()).ToArray();
            // Black frames start inactive. The first assertion in the next test shows they end up
            // active exactly for the characters still locked.
            b.BlackFrames = Enumerable.Range(0, 6).Select(i => { var f = new GameObject("Black"); f.SetActive(false); return f; }).ToArray();
            b.CharacterImages = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
            b.DoneButton = UI<Button>();
            // The done button starts hidden and appears only once a locked frame has been shown.
            b.DoneButton.gameObject.SetActive(false);
            return b;
        });
    }

    [Fact]
    public void ConfirmUnlocksTheShownHeroSavesItAndReturnsToTheTeam()
    {
        Character.AC.Unlocked = Character.TI.Unlocked = true;
        // This selection must come back, read as mel2, after the screen is left.
        Character.Select("nitas2");
        var b = Brindis(true);
        Frames(0.1f);
        Assert.Equal("ScanCard", b.Goto.LevelDestination);
        // AC and TI, unlocked above, are the two frames with no black cover.
        Assert.Equal(new[] { true, false, false, true, true, true }, b.BlackFrames.Select(f => f.activeSelf));

        // AC is already unlocked, so choosing it leaves the done button disabled.
        b.FrameChanger(1);
        Assert.False(b.DoneButton.interactable);
        // TI2 is locked. After 1.6 s its frame alone has the on sprite, and its picture, texts and
        // an enabled done button are shown.
        b.FrameChanger(3);
        Frames(1.6f);
        Assert.Equal(new[] { false, false, false, true, false, false }, b.FrameImage.Select(f => f.sprite == b.FrameOn));
        Assert.True(b.CharacterImage.enabled && b.DoneButton.gameObject.activeSelf && b.DoneButton.interactable);
        Assert.True(b.CharacterImage.sprite == b.CharacterImages[3]);
        Assert.Equal(("Ti 2", "35 punti actios"), (b.CharacterName.text, b.CharacterActios.text));
        Assert.Equal(0.5f, b.ActiosBar.fillAmount, 3);

        // Confirm acts at once: it unlocks TI2, marks the free unlock used, saves its name and
        // lifts its black frame.
        b.Confirm();
        Assert.True(Character.TI2.Unlocked && PPref.BrindisUsed && PPref.BrindisCharacter == "ti2" && !b.BlackFrames[3].activeSelf);
        Frames(1.9f);
        // Nothing loads before 1.9 s. By 3.9 s the game has gone through Loading to PrireraTeam,
        // with the earlier selection restored.
        Assert.Empty(Host.LoadedLevels);
        Frames(2);
        Assert.Equal("mel2", Character.Selected.Name);
        Assert.Equal(new[] { "Loading", "PrireraTeam" }, Host.LoadedLevels);
        // A single log line shows the level load was started only once.
        Assert.Single(Debug.Logs, l => l.message.Contains("LEVEL TO LOAD"));
    }

    [Fact]
    public void TheFreeUnlockIsSavedForTheChosenHeroAndHappensOnce()
    {
        Character.AC.Unlocked = true;
        Character.Select("ti");
        var b = Brindis(false);
        Frames(0.1f);
        Assert.Equal("Battles", b.Goto.LevelDestination);
        // MEL is confirmed. The second Confirm, on MEL2, changes nothing, so the free unlock works
        // only once.
        b.FrameChanger(0);
        b.Confirm();
        b.FrameChanger(5);
        b.Confirm();
        Assert.True(Character.MEL.Unlocked && !Character.MEL2.Unlocked && b.BlackFrames[5].activeSelf);
        Assert.Equal("mel", PPref.BrindisCharacter);
        Frames(4);
        // The earlier selection ti is back and Battles, the destination, is loaded.
        Assert.Equal(("ti", "Battles"), (Character.Selected.Name, Application.loadedLevelName));
    }

    [Fact]
    public void LeavingWithoutConfirmRestoresTheSelection()
    {
        Character.Select("ac");
        var b = Brindis(false);
        Frames(0.1f);
        b.FrameChanger(0);
        // Leaving through GoTo without Confirm unlocks nothing and leaves the used flag unset.
        b.Goto.LevelToLoad();
        Frames(2);
        Assert.Equal(("ac", "Tutorial"), (Character.Selected.Name, Application.loadedLevelName));
        Assert.False(Character.MEL.Unlocked || PPref.BrindisUsed);
    }
}
