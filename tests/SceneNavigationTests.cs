using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 9: scene navigation.
public class SceneNavigationTests : GameTest
{
    /// <summary>
    /// The object takes the type's name, and set runs inside the build, so fields are in place
    /// before Awake and OnEnable.
    /// </summary>
    static T Add<T>(Action<T> set = null) where T : Component
    {
        return Host.Build(() => { var c = new GameObject(typeof(T).Name).AddComponent<T>(); set?.Invoke(c); return c; });
    }

    // A GoTo button in the current scene, its fields set as the inspector would.
    static GoTo Button(string dest, Action<GoTo> set = null)
    {
        return Add<GoTo>(g => { g.LevelDestination = dest; g.Check = new GoTo.Checkers(); set?.Invoke(g); });
    }

    // Presses and runs until a scene other than Loading is in; gives the scenes loaded on the way.
    static string Via(Action press)
    {
        // Only loads after this mark are returned, so a press that adds Loading then Tutorial
        // gives "Loading>Tutorial".
        int n = Host.LoadedLevels.Count;
        press();
        // Loading alone does not end the wait, since the destination follows it; after 3 s of game
        // time the run stops and returns whatever loaded.
        Host.Run(3, () => Host.LoadedLevels.Count > n && Application.loadedLevelName != "Loading");
        return string.Join(">", Host.LoadedLevels.Skip(n));
    }

    static string Go(string dest, Action<GoTo> set = null) { return Via(Button(dest, set).LevelToLoad); }

    [Fact]
    public void ButtonsLoadTheRightScenes()
    {
        UnityEngine.UI.Image outer = null;
        // The builder runs on each Loading load, so outer holds the latest Loading scene's image.
        Host.RegisterScene("Loading", () => Add<LoadingManager>(m => { m.Inner = LanguageTests.Img("Inner"); m.Outer = outer = LanguageTests.Img("Outer"); }));
        Button("PrireraTeam").LevelToLoad();
        Frames(1.4f);
        Assert.Equal("Loading", Application.loadedLevelName);
        // At 1.4 s the Loading scene is still in with its fill partway; 0.3 s later the
        // destination is in.
        Assert.InRange(outer.fillAmount, 0.1f, 0.9f);
        Frames(0.3f);
        Assert.Equal("PrireraTeam", Application.loadedLevelName);

        // The tutorial: on the first battle, back to the world when opened from the map, on the second world visit.
        Assert.Equal("Loading>Tutorial", Go("Battles"));
        PPref.Tutorial_ComingFormMap = true;
        Assert.Equal("Loading>World", Go("Menu"));
        PPref.Tutorial_FirstTime = false;
        Assert.Equal("Loading>CardSelector", Go("FirstTimeWorld"));
        Assert.Equal("Loading>Tutorial", Go("FirstTimeWorld"));
        Assert.Equal("Loading>World", Go("FirstTimeWorld"));

        Host.LoadLevel("Minigame");
        var fromMap = Button("Battles");
        fromMap.Exception_WorldMinigame();
        Assert.Equal("Loading>World", Via(fromMap.LevelToLoad));
        PPref.ScanCardFromWorld = true;
        Host.LoadLevel("ScanCard");
        Assert.Equal("Loading>World", Go("Menu"));
        Assert.Equal("Loading>Battles3d", Go("Battles3d"));
        Assert.Equal("Loading>Battles3d", Go("World", g => g.Check.YouWinNextBattle = true));

        // Escape on a back button: the back sound at the camera, the press effect, a direct load.
        Add<Camera>(c => c.tag = "MainCamera");
        Button("World", g => { g.BackButton = g.PlayEffect = g.AvoidLoadingScene = true; g.gameObject.AddComponent<ButtonPressedEffect>(); });
        // With AvoidLoadingScene the back button loads World directly, skipping Loading.
        Assert.Equal("World", Via(() => Host.PressKey(KeyCode.Escape)));
        Assert.Equal(new[] { "BackButtonSound" }, AudioSource.Played);

        Assert.Equal("Menu", Via(Add<Back>(b => b.LevelDestination = "Menu").BackTo));
        Assert.Equal("Battles", Via(Add<MainMenuManager>().GotoWorld));
        Assert.Equal("Loading>VillainsTeam", Via(Add<MainMenuManager>().GotoVillains));
        Assert.Equal("Loading>Ranking", Via(Add<MainMenuManager>().GotoRanking));
        Assert.Equal("Loading>PrireraTeam", Via(Add<MainMenuManager>().GotoPrireraTeam));
        Assert.Equal("Loading>Tutorial2", Via(Add<MainMenuManager>().GotoTutorial));

        Time.timeScale = 0;
        Add<FixTimeScale>().FixIt();
        Assert.Equal(1, Time.timeScale);
        // Level2 is marked in PlayerPrefs, so after a frame only the Level3 LockLevels remains,
        // and Escape on the CloseAPP object requests quit.
        PlayerPrefs.SetInt("Level2", 1);
        Add<LockLevels>(l => l.levelName = "Level2");
        var locked = Add<LockLevels>(l => l.levelName = "Level3");
        Add<CloseAPP>();
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal(new[] { locked }, UnityEngine.Object.FindObjectsOfType<LockLevels>());
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Exceptions);
    }
}
