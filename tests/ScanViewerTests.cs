/*
 * Builds the scan viewer around CharacterAnimationsScanController and JokerCard, with one
 * character whose Animator states carry the tags Idle, Attack, Final and Kick. Selecting the
 * character shows it and slides the animation panel in. Anim1 and the Alpha2 key fire triggers,
 * and the animation buttons stay off until the move ends. During Attack the character moves
 * forward, the blade shows, the particle spawns and the shown, hidden and weapon objects swap, and
 * Final moves it back. Then the unlock popup, the info panel, the JokerCard menus and the R key
 * relock are checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 13: the scan viewer scene with one scanned character (Ti) whose Animator drives AnimController,
// HideUntilAction, ParticleController, ShowHideAnimatedObjects and Weapons.
public class ScanViewerTests : GameTest
{
    CharacterAnimationsScanController scan;
    JokerCard joker;
    GameObject ti, scanGo, sheathed, drawn, shown, hidden;
    Animator anim;
    MeshRenderer bladeMesh;

    /// <summary>
    /// Parents the object while keeping its local values, so a localPosition set later is relative
    /// to the parent.
    /// </summary>
    static GameObject Go(string name, Transform parent = null) { var go = new GameObject(name); go.transform.SetParent(parent, false); return go; }

    static RectTransform Rect(string name, float y) { var rt = Go(name).AddComponent<RectTransform>(); rt.anchoredPosition = new Vector2(0, y); return rt; }

    void BuildScene()
    {
        // Spark is an asset, not a scene object, so it appears only when the particle controller
        // spawns it as Spark(Clone).
        GameObject spark = Host.Asset(() => Go("Spark"));
        Host.Build(() =>
        {
            Go("Camera").AddComponent<Camera>().tag = "MainCamera";
            WorldMapTests.AddMusic();
            scanGo = Go("Scan");
            ti = Go("Ti"); ti.transform.localPosition = new Vector3(1, 0, 0);
            anim = ti.AddComponent<Animator>();
            // ataqueBrutal (Attack) leads to back (Final) and then idle, and kick (Kick) returns
            // to idle. Anim1 and Anim2 trigger the two moves.
            anim.runtimeAnimatorController = new RuntimeAnimatorController()
                .AddState("Layer1.idle", 1, true, null, "Idle")
                .AddState("Layer1.ataqueBrutal", 1, false, "Layer1.back", "Attack")
                .AddState("Layer1.back", 1, false, "Layer1.idle", "Final")
                .AddState("Layer1.kick", 1, false, "Layer1.idle", "Kick")
                .AddTrigger("Anim1", "Layer1.ataqueBrutal").AddTrigger("Anim2", "Layer1.kick");
            var moves = ti.AddComponent<AnimController>();
            // With these values the character stands at x 2 at the end of the attack and is back
            // at 1 after the Final state.
            moves.AnimationsBehaviour = new[] { new AnimController.AnimClass { Tag = "Attack", MoveForward = 2, MoveTime = 0.3f, DelayTime = 0.1f } };
            moves.FinalTag = "Final"; moves.TimeToReset = 0.2f;
            GameObject blade = Go("Blade", ti.transform); bladeMesh = blade.AddComponent<MeshRenderer>();
            // The blade mesh shows only while the Attack tag plays.
            var hide = blade.AddComponent<HideUntilAction>(); hide.ShowTag = "Attack"; hide.AnimC = anim;
            ti.AddComponent<ParticleController>().Particles = new[] { new ParticleController.ParticleClass { Tag = "Attack", ParticlePrefab = spark, TransPosition = ti.transform } };
            shown = Go("Shown", ti.transform); hidden = Go("Hidden", ti.transform);
            ti.AddComponent<ShowHideAnimatedObjects>().Setup = new[] { new ShowHideAnimatedObjects.SetupClass { AnimationTag = "Attack", ToShow = shown, ToHide = hidden } };
            sheathed = Go("Sheathed", ti.transform); drawn = Go("Drawn", ti.transform);
            // parents[0] is active outside attacks and parents[1] during them, as the drawn and
            // sheathed checks show.
            var weapons = ti.AddComponent<Weapons>(); weapons.parents = new[] { sheathed, drawn }; weapons.anim = anim;

            GameObject root = Go("ScanController"); root.tag = "AnimController";
            scan = root.AddComponent<CharacterAnimationsScanController>();
            joker = Go("Joker").AddComponent<JokerCard>();
            joker.MainTitle = Go("Main"); joker.PrireraTitle = Go("PTitle"); joker.VillainsTitle = Go("VTitle");
            joker.Description = Go("Desc"); joker.PrireraButtons = Go("PButtons"); joker.VillainsButtons = Go("VButtons");
            joker.Characters = new[] { ti }; joker.AnimController = scan; joker.ScanGo = scanGo;
            scan.Joker = joker; scan.ScanGo = scanGo;
            // The popup starts at y 100 and is at 100 again once it has slid in. It ends at 1400
            // when it is hidden.
            scan.PopupRectTrans = Rect("Popup", 100); scan.PopupInfoStore = Rect("Info", 0); scan.AnimRectTrans = Rect("AnimPanel", 0);
            // The only detection. The first test also shows this entry for the name "casei".
            scan.Detections = new[] { new CharacterAnimationsScanController.Detection { CharName = "ti", Anim = anim, Character = ti } };
            scan.AnimButtons = new[] { Go("A1").AddComponent<Button>(), Go("A2").AddComponent<Button>() };
            scan.UnlockedCardSound = new AudioClip { name = "unlocked" };
        });
        // After this step the character and the popup are both inactive.
        Host.Step();
    }

    bool In(string state) { return anim.GetCurrentAnimatorStateInfo(0).IsName(state); }
    bool ButtonsOn { get { return scan.AnimButtons[0].interactable && scan.AnimButtons[1].interactable; } }

    [Fact]
    public void ScannedCharacterPlaysItsAnimationsAndTheUnlockPopupSlidesInAndOut()
    {
        BuildScene();
        Assert.False(ti.activeSelf || scan.PopupRectTrans.gameObject.activeSelf);

        // Selecting shows the character, hides the scan object and hands its Animator to the
        // controller. Within 3 s the panel reaches y 400.
        scan.SelectAnim("casei");
        Assert.True(ti.activeSelf && !scanGo.activeSelf && scan.Anim == anim);
        Frames(3);
        Assert.Equal(400f, scan.AnimRectTrans.anchoredPosition.y, 1);
        Assert.False(bladeMesh.enabled);

        // The buttons go off at once and are back on by the end of the attack.
        scan.Anim1();
        Assert.False(ButtonsOn);
        Frames(0.6f);
        Assert.True(In("ataqueBrutal"));
        Assert.Equal(2f, ti.transform.localPosition.x, 2);
        Assert.True(ButtonsOn && bladeMesh.enabled);
        Assert.NotNull(GameObject.Find("Spark(Clone)"));
        Assert.True(shown.activeSelf && !hidden.activeSelf && drawn.activeSelf && !sheathed.activeSelf);
        // Calling DisableButtons mid-attack does not keep the buttons off: after back and idle
        // they are on again.
        scan.DisableButtons();
        Frames(1.6f);
        Assert.True(In("idle"));
        Assert.Equal(1f, ti.transform.localPosition.x, 2); // back where it stood
        Assert.True(ButtonsOn && !bladeMesh.enabled);
        Assert.True(!shown.activeSelf && hidden.activeSelf && !drawn.activeSelf && sheathed.activeSelf);

        // Alpha2 fires the kick trigger and turns the buttons off.
        Host.PressKey(KeyCode.Alpha2);
        Host.Step();
        Assert.True(!ButtonsOn && In("kick"));

        // The popup plays the unlocked sound and hides the character for up to 4 s, then holds at
        // y 100. By 13 s it has moved to 1400 and been deactivated.
        scan.AnimateUnlockPopup("ti");
        Assert.Contains("unlocked", AudioSource.Played);
        Assert.True(scan.PopupRectTrans.gameObject.activeSelf && !ti.activeSelf);
        Frames(4);
        Assert.True(ti.activeSelf);
        Assert.Equal(100f, scan.PopupRectTrans.anchoredPosition.y, 1);
        Frames(9);
        Assert.False(scan.PopupRectTrans.gameObject.activeSelf);
        Assert.Equal(1400f, scan.PopupRectTrans.anchoredPosition.y, 1);

        scan.HidePopupInfoStore();
        Assert.False(scan.PopupInfoStore.gameObject.activeSelf);
        scan.HideCharacters();
        Assert.True(!ti.activeSelf && scanGo.activeSelf);

        // prirera shows its buttons, title and description and hides the main title.
        joker.Activate("prirera");
        Assert.True(joker.PrireraButtons.activeSelf && joker.PrireraTitle.activeSelf && joker.Description.activeSelf && !joker.MainTitle.activeSelf);
        scan.Anim = null;
        // Show sets the Animator again from the character and hides the prirera buttons.
        joker.Show(ti);
        Assert.True(scan.Anim == anim && ti.activeSelf && !scanGo.activeSelf && !joker.PrireraButtons.activeSelf);
        // Reset brings back the main title and the scan object and hides the prirera title and
        // description.
        joker.Reset();
        Assert.True(joker.MainTitle.activeSelf && scanGo.activeSelf && !joker.PrireraTitle.activeSelf && !joker.Description.activeSelf);
        joker.HideAll();
        Assert.False(ti.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void RKeyLocksEveryCharacterAgainAndAnim1AlternatesItsTriggers()
    {
        BuildScene();
        Character.UnlockCharacter("ac");
        Character.UnlockCharacter("chupper");
        // R locks every unlocked character again on the next step.
        Host.PressKey(KeyCode.R);
        Host.Step();
        Assert.False(Character.IsThisCharacterUnlocked("ac") || Character.IsThisCharacterUnlocked("chupper"));

        scan.SelectAnim("ti");
        // Successive Anim1 calls alternate between the two triggers. After HideCharacters and a
        // new selection, the next call starts from the first trigger again.
        scan.Anim1(); Host.Step();
        Assert.True(In("ataqueBrutal"));
        scan.Anim1(); Host.Step();
        Assert.True(In("kick"));
        scan.HideCharacters();
        scan.SelectAnim("ti");
        scan.Anim1(); Host.Step();
        Assert.True(In("ataqueBrutal"));
    }
}
