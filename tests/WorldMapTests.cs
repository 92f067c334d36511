/*
 * Builds the World scene through World(), which holds a selection panel with six hero buttons and
 * lock images, and a WorldManager. The manager's map has 17 stop RectTransforms and one token per
 * hero. PlaceHeroes sets each hero's stop before World() is built, and TokensX reads the token
 * positions back in the same hero order. Tokens that share a stop sit 30 apart, and Expand spreads
 * them 130 apart. Other tests cover battle buttons, the scroll limit for each aspect ratio, and
 * the card-less visit spread over repeated World loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 10: the World scene.
public class WorldMapTests : GameTest
{
    // A UI object with T at x in its parent (also used by the gallery and free-unlock tests).
    internal static T UI<T>(Transform parent = null, float x = 0) where T : Component
    {
        // The RectTransform is added at creation so the cast on the next line holds. SetParent
        // with false keeps the local values.
        var go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        ((RectTransform)go.transform).anchoredPosition = new Vector2(x, 0);
        // T may itself be RectTransform, which is already present, so the existing component is
        // used before one is added.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// The object is tagged Music and has its AudioSource before Music is added.
    /// </summary>
    internal static void AddMusic() => new GameObject("Music", typeof(AudioSource)) { tag = "Music" }.AddComponent<Music>();

    // The Loading scene, which loads LoadLevel's target after 1.5 s.
    internal static void RegisterLoading() =>
        Host.RegisterScene("Loading", () => { var l = UI<LoadingManager>(); l.Inner = UI<Image>(); l.Outer = UI<Image>(); });

    /// <summary>
    /// TokensX lists the tokens in this same order, so stop i in PlaceHeroes and token i in TokensX
    /// refer to the same hero.
    /// </summary>
    static readonly string[] Heroes = { "ac", "ac2", "ti", "ti2", "mel", "mel2" };

    static void PlaceHeroes(params int[] stops)
    {
        // Each Select changes Character.Selected, so mel2 stays selected afterwards unless a test
        // selects another hero.
        for (int i = 0; i < 6; i++) { Character.Select(Heroes[i]); Character.Selected.MapPosition = stops[i]; }
    }

    static float[] TokensX(WorldManager w) => new[] { w.AC, w.AC2, w.TI, w.TI2, w.MEL, w.MEL2 }.Select(t => t.anchoredPosition.x).ToArray();

    // 17 stops 400 apart; the panel is built first, so it sees the stored unlocks.
    static WorldManager World()
    {
        // Loading is registered first, so every LoadLevel during the test passes through it.
        RegisterLoading();
        return Host.Build(() =>
        {
            AddMusic();
            var panel = UI<CharacterSelectionPanelController>();
            panel.CharacterSelectionPanel = new GameObject("Panel");
            panel.AllLockedsText = UI<Text>();
            panel.AllLockedsText.enabled = false;
            panel.CharactersButtons = Heroes.Select(h => UI<Button>()).ToArray();
            panel.LocksImages = Heroes.Select(h => { var i = UI<Image>(); i.enabled = false; return i; }).ToArray();
            // The panel and the manager are linked in both directions, through WorldScript and
            // CharacterSelectionPanelCon.
            var w = panel.WorldScript = new GameObject("WorldManager").AddComponent<WorldManager>();
            w.CharacterSelectionPanelCon = panel;
            w.Map = UI<RectTransform>();
            // Stop i sits at x = 400 i, so stop 9 is at 3600 and stop 16 at 6400.
            w.Positions = Enumerable.Range(0, 17).Select(i => UI<RectTransform>(w.Map, 400 * i)).ToArray();
            w.AC = UI<RectTransform>(w.Map); w.AC2 = UI<RectTransform>(w.Map); w.TI = UI<RectTransform>(w.Map);
            w.TI2 = UI<RectTransform>(w.Map); w.MEL = UI<RectTransform>(w.Map); w.MEL2 = UI<RectTransform>(w.Map);
            w.Scroll = UI<ScrollRect>();
            w.UnlockCharacterPopup = new GameObject("UnlockPopup");
            w.UnlockCharacterPopup.SetActive(false);
            w.Popups = new[] { new GameObject("Popup") };
            w.FixCanvases = new[] { UI<Canvas>() };
            w.ButtonAR = ModeButton(); w.Button3D = ModeButton();
            w.PopupButtonsBG = UI<Image>(); w.PopupButtonsBG2 = UI<Image>(); w.PopupButtonsText = UI<Text>();
            return w;
        });
    }

    /// <summary>
    /// Each call builds a fresh set of objects, so ButtonAR and Button3D share nothing.
    /// </summary>
    static WorldManager.Buttons ModeButton() =>
        new WorldManager.Buttons { Trans = UI<RectTransform>(), Btn = UI<Button>(), BG = UI<Image>(), Button = UI<Image>(), Text = UI<Text>() };

    [Fact]
    public void TokensFanOutTheMapScrollsStopsMoveAndBattlesLoad()
    {
        Character.AC.Unlocked = Character.TI.Unlocked = Character.MEL.Unlocked = true;
        PlaceHeroes(2, 2, 2, 0, 9, 0);
        var w = World();
        var panel = w.CharacterSelectionPanelCon;
        Frames(1);
        // With stops (2, 2, 2, 0, 9, 0), ac, ac2 and ti share stop 2 at 800, 830 and 860, ti2 and
        // mel2 share stop 0 at 0 and 30, and mel is alone at 3600.
        Assert.Equal(new float[] { 800, 830, 860, 0, 3600, 30 }, TokensX(w));
        // Only the unlocked heroes' buttons are interactable; mel2's lock image shows and mel's
        // does not.
        Assert.Equal(new[] { true, false, true, false, true, false }, panel.CharactersButtons.Select(b => b.interactable));
        Assert.True(panel.LocksImages[5].enabled && !panel.LocksImages[4].enabled);

        w.SelectCharacter("Mel");
        Frames(1.6f);
        // After 1.6 s the map has scrolled mel's stop at 3600 to x -3600, and scrolling with
        // inertia is on.
        Assert.Equal(-3600, w.Map.anchoredPosition.x, 1);
        Assert.True(w.Scroll.horizontal && w.Scroll.inertia);
        w.MovePosition();
        Frames(5);
        // MovePosition advances mel one stop to 10, and the map and the token follow to 4000.
        Assert.Equal((10, -4000f, 4000f), (Character.MEL.MapPosition, w.Map.anchoredPosition.x, w.MEL.anchoredPosition.x));
        Character.Selected.Finished = true;
        w.ResetCharacter();
        Frames(5);
        // ResetCharacter sends mel back to stop 0 and clears Finished.
        Assert.True(Character.MEL.MapPosition == 0 && !Character.Selected.Finished);
        Assert.Equal(0, w.MEL.position.x, 1);

        Character.TI2.Unlocked = false;
        w.SelectCharacter("casei2");
        // With TI2 locked, selecting "casei2" shows the unlock popup and leaves Popups[0]
        // inactive.
        Assert.True(w.UnlockCharacterPopup.activeSelf && !w.Popups[0].activeSelf);

        Host.PressKey(KeyCode.S);
        Frames(1);
        // S turns on the mode buttons and their background, with ButtonAR placed at (-300, -403);
        // D turns them off again.
        Assert.True(w.Button3D.Btn.interactable && w.PopupButtonsBG.gameObject.activeSelf && w.ButtonAR.Trans.anchoredPosition == new Vector2(-300, -403));
        Host.PressKey(KeyCode.D);
        Frames(1);
        Assert.False(w.Button3D.Btn.interactable || w.PopupButtonsBG.gameObject.activeSelf);

        w.Expand(2);
        Frames(1);
        // The first Expand(2) spreads the three tokens on stop 2 to 130 apart. The second
        // Expand(2), with them spread, selects ti and loads Battles3d by way of Loading.
        Assert.Equal(new float[] { 800, 930, 1060 }, TokensX(w).Take(3));
        w.Expand(2);
        Frames(2);
        Assert.Equal("ti", Character.Selected.Name);
        Assert.Equal(new[] { "Loading", "Battles3d" }, Host.LoadedLevels);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PanelAndMapButtonsOpenTheirBattles()
    {
        var w = World();
        Frames(0.1f);
        // With nothing unlocked by this test, the all-locked text shows, and CharacterUnlocked
        // gives true for 5 and false for 6.
        Assert.True(w.CharacterSelectionPanelCon.AllLockedsText.enabled && w.CharacterUnlocked(5) && !w.CharacterUnlocked(6));
        w.SelectPoint(5);
        Frames(2);
        w.LoadBattle3DScene();
        Frames(2);
        w.CharacterSelectionPanelCon.LoadBattle("nitas2");
        Frames(2);
        w.CharacterSelectionPanelCon.PlayDemo();
        Frames(2);
        // Each of the four calls goes through Loading: SelectPoint leads to Battles and the other
        // three lead to Battles3d.
        Assert.Equal("Loading Battles Loading Battles3d Loading Battles3d Loading Battles3d", string.Join(" ", Host.LoadedLevels));
        // Afterwards scenario 5 is stored, mel2 is selected and ShowMeTheGame is set.
        Assert.True(Common.selScenario == 5 && Character.Selected.Name == "mel2" && PPref.ShowMeTheGame);
    }

    [Fact]
    public void SharedStopsFanAndCloseAnywhereAndALoneTokenGoesStraightToBattle()
    {
        PlaceHeroes(8, 8, 3, 0, 0, 0);
        var w = World();
        Frames(1);
        w.Expand(1);
        w.Expand(1);
        Frames(1);
        // Two Expand(1) calls with no frame between them spread ac and ac2 to 130 apart rather
        // than starting a battle.
        Assert.Equal(new float[] { 3200, 3330 }, TokensX(w).Take(2));
        w.ContractAll();
        Frames(1);
        Assert.Equal(new float[] { 3200, 3230 }, TokensX(w).Take(2));
        // ContractAll returns them to 30 apart. ti is alone at stop 3, so a single Expand(2) loads
        // Battles3d at once.
        w.Expand(2);
        Frames(2);
        Assert.Equal(("ti", "Battles3d"), (Character.Selected.Name, Application.loadedLevelName));
    }

    [Fact]
    public void FinishedHeroesAndTheLastStopsScrollToTheRightLimitOfTheAspectRatio()
    {
        // Each pair gives a screen width at height 1000 and the scroll limit the map must stop at;
        // the wider the screen, the closer the limit is to zero.
        foreach (var (width, limit) in new[] { (1000, -6000f), (1334, -5951.244f), (1600, -5694.768f), (1650, -5540.822f), (1700, -5439.847f), (1780, -5269.657f) })
        {
            // Host.Reset clears the previous round before the next width is set.
            Host.Reset();
            Host.SetScreen(width, 1000);
            PlaceHeroes(16, 1, 5, 1, 0, 0);
            Character.Select("ac2");
            Character.Selected.Finished = true;
            var w = World();
            Frames(0.1f);
            // Finished ac2 scrolls to the limit like ac on the last stop. ti at stop 5 scrolls to
            // -2000, and ti2 at stop 1 stays at 0.
            foreach (var (hero, x) in new[] { ("ac2", limit), ("ti2", 0), ("ac", limit), ("ti", -2000) })
            {
                w.SelectCharacter(hero);
                Frames(1.6f);
                Assert.Equal(x, w.Map.anchoredPosition.x, 2);
            }
        }
    }

    [Fact]
    public void WithoutACardTheMapIsLockedForOneVisit()
    {
        NoCardWorldController c = null; ArrowMap arrow = null; GetMapPosition follower = null;
        Host.RegisterScene("World", () =>
        {
            arrow = UI<ArrowMap>();
            arrow.Img = arrow.gameObject.AddComponent<Image>();
            follower = UI<GetMapPosition>();
            c = UI<NoCardWorldController>();
            c.MapScrollRect = UI<ScrollRect>();
            follower.MapRect = (RectTransform)c.MapScrollRect.transform;
            c.MapCanvasRaycaster = UI<GraphicRaycaster>();
            c.AppearNewObjects = new[] { c.PopUpTutorial = new GameObject("Tutorial") };
            c.PopUpTutorial.SetActive(false);
            c.DisappearNewObjects = new[] { new GameObject("Old") };
            c.Buttons = new[] { UI<Button>() };
            c.Images = new[] { UI<Image>() };
            c.TextC = UI<Text>();
            c.DarkColor = Color.black;
            var status = c.CharacterStatus = UI<MapCharacterPanelController>();
            status.Arrows = UI<RectTransform>();
            status.MinigameButton = UI<Button>();
        });
        Character.Select("ti");
        Character.Selected.Finished = PPref.GameBeated = true;
        // NoCard is called before the first World load. With ti finished and GameBeated set, that
        // visit locks the map: the raycaster, scroll and buttons are off, the tutorial is shown,
        // old objects are hidden, and the image and text take DarkColor.
        new GameObject().AddComponent<ComingWorldNoCard>().NoCard();
        Host.LoadLevel("World");
        Frames(1.5f);
        Assert.False(c.MapCanvasRaycaster.enabled || c.MapScrollRect.enabled || c.Buttons[0].interactable);
        Assert.True(c.PopUpTutorial.activeSelf && !c.DisappearNewObjects[0].activeSelf);
        Assert.True(c.Images[0].color == Color.black && c.TextC.color == Color.black);
        // The arrow is destroyed during that visit, and both flags are cleared, so the next load
        // is an ordinary one.
        Assert.True(arrow == null);
        Assert.False(PPref.ComingWorldWithNoCard || PPref.GameBeated);
        c.CharacterStatus.ChangeState();
        // While the map is locked, ChangeState does not open the status panel.
        Assert.False(c.CharacterStatus.Opened);

        Host.LoadLevel("World");
        var panel = c.CharacterStatus;
        var rect = (RectTransform)panel.transform;
        Frames(0.1f);
        // On the second load the scroll works again, the arrow exists and the tutorial is hidden.
        Assert.True(c.MapScrollRect.enabled && arrow != null && !c.PopUpTutorial.activeSelf);
        panel.ChangeState();
        Frames(2.1f);
        // Opening takes the panel to 920 wide within 2.1 s and disables the minigame button.
        // Closing returns it to 100 wide, re-enables the button and leaves the arrows at 180
        // degrees.
        Assert.True(rect.sizeDelta == new Vector2(920, 100) && !panel.MinigameButton.interactable);
        panel.ChangeState();
        Frames(2.1f);
        Assert.True(rect.sizeDelta == new Vector2(100, 100) && panel.MinigameButton.interactable);
        Assert.Equal(180, panel.Arrows.eulerAngles.z, 1);

        ((RectTransform)c.MapScrollRect.transform).anchoredPosition = new Vector2(-700, 5);
        arrow.Vanish();
        Frames(1.2f);
        // After Vanish, the follower has copied the map's anchored position (-700, 5).
        Assert.Equal(new Vector2(-700, 5), ((RectTransform)follower.transform).anchoredPosition);
        Assert.True(arrow == null && PPref.MapArrow);
        Host.LoadLevel("World");
        Frames(0.1f);
        // MapArrow is set, so the arrow stays gone on later loads too.
        Assert.True(arrow == null);
    }
}
