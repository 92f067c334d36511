/*
 * Checks that the Flurry component starts its session once per run and takes its key from the
 * language at that first start. After firstTime is set again by reflection, the Menu start uses
 * the Hungarian key, and a later World start under Italian keeps it, with a single init log. A
 * GoTo button then reports some destinations as Flurry events and loads through the Loading scene.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AnalyticsTests : GameTest
{
    static void FlurryScene(string name)
    {
        Host.LoadLevel(name);
        Host.Build(() => new GameObject("Flurry").AddComponent<Flurry>());
        Host.Step();
    }

    [Fact]
    public void OneSessionPerRunAndButtonEvents()
    {
        typeof(Flurry).GetField("firstTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true); // a new run
        PPref.Language = "Hungarian";
        Host.Build(WorldMapTests.AddMusic);
        FlurryScene("Menu");
        Assert.Equal("YOUR_FLURRY_ANDROID_KEY_HUNGARIAN", FlurryAndroid.SessionKey);
        PPref.Language = "Italian";
        FlurryScene("World");
        Assert.Equal("YOUR_FLURRY_ANDROID_KEY_HUNGARIAN", FlurryAndroid.SessionKey);
        Assert.Single(Debug.Logs, l => l.message.StartsWith("FLURRY init"));

        GoTo go = Host.Build(() => { var g = new GameObject("Button").AddComponent<GoTo>(); g.Check = new GoTo.Checkers(); return g; });
        // Three destinations give only two events, so the Menu destination reports none.
        foreach (string dest in new[] { "PrireraTeam", "Menu", "ScanCard" }) { go.LevelDestination = dest; go.LevelToLoad(); }
        Assert.Equal(new[] { "Acces to: Prirera Team", "Acces to: Discover Characters in 3D" }, FlurryAndroid.Events);
        Host.Step();
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Empty(Host.Exceptions);
    }
}
