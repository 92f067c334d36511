/*
 * Covers what DBCards writes and reads back after Host.SetDataFolders starts a new run, how the
 * team menu uses those cards, and saved Bottles dates. Boosts add up but are capped, Mel's saved
 * world position returns through both field and getter, and an unknown villain name gives null.
 * The menu then shows an Actios total on its Text and sets which of six buttons can be pressed.
 * Going to the bottle scan passes through the Loading scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CardTableTests : GameTest
{
    [Fact]
    public void TeamMenuShowsDefencePlusBoostAndEnablesUnblockedCards()
    {
        var db = new DBCards();
        db.LoadBuenosCardByName("Ac").setBoost(4);
        Assert.Equal(4, db.LoadBuenosCardByName("Ac").getBoost()); // grows from no boost, once
        // Three boosts of 4 would reach 12; the saved value is capped at 10, as read back below.
        for (int i = 0; i < 2; i++) db.LoadBuenosCardByName("Ac").setBoost(4);
        db.LoadBuenosCardByName("Ti2").setBlock(1);
        db.LoadBuenosCardByName("Mel").setPosInWorld(3);

        Host.SetDataFolders(Application.persistentDataPath, null); // a new run
        var card = new DBCards().LoadBuenosCardByName("Mel");
        Assert.Equal((3, 3, 35), (card.posWorld, card.getPosInWorld(), card.getActios()));
        Assert.Equal(10, new DBCards().LoadBuenosCardByName("Ac").boost); // capped at 10
        Assert.Equal(25, new DBCards().LoadMalosCardByName("Chupper").defensa);
        Assert.Null(new DBCards().LoadMalosCardByName("Nobody"));

        PrireraTeamMenuManager menu = null;
        Text actimeter = null;
        Button[] buttons = null;
        Host.Build(() =>
        {
            actimeter = new GameObject("Actimeter").AddComponent<Text>();
            buttons = Enumerable.Range(1, 6).Select(i => new GameObject("Ch" + i).AddComponent<Button>()).ToArray();
            foreach (Button b in buttons) b.interactable = false;
            menu = new GameObject("Menu").AddComponent<PrireraTeamMenuManager>();
            menu.tActimeter = actimeter;
            menu.butChrs = buttons;
        });
        Frames(0.1f);
        Assert.Equal("50", actimeter.text);
        // Only the fifth button stays disabled, yet SelCh5 below still updates the text when
        // called directly.
        Assert.Equal(new[] { true, true, true, true, false, true }, buttons.Select(b => b.interactable).ToArray());
        menu.SelCh5();
        Assert.Equal("35", actimeter.text);
        menu.GotoBootle();
        Frames(0.1f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Contains(Debug.Logs, l => l.message.Contains("LEVEL TO LOAD: ScanBottle"));
    }

    [Fact]
    public void BottleDateReadsBackAndUnusedGives1970()
    {
        var used = new DateTime(2016, 5, 17, 9, 30, 5);
        Bottles.SetUsedBottle("bottle1", used);
        // Reading after a new run shows the date was stored to the second.
        Host.SetDataFolders(Application.persistentDataPath, null);
        Assert.Equal(used, Bottles.GetUsedBottle("bottle1"));
        // A bottle never used reads back as 1 January 1970.
        Assert.Equal(new DateTime(1970, 1, 1), Bottles.GetUsedBottle("bottle2"));
    }
}
