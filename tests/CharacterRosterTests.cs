/*
 * Checks that the Character roster keeps selection, unlocks, night mode, Powered and Finished
 * flags across a reload of the data folder. It also checks how alias names resolve, the Actios
 * bonus and minimum, and the all-unlocked check. Every call goes through the static Character API,
 * so within a test later assertions depend on what earlier selections and unlocks stored.
 */
using UnityEngine;
using Xunit;

public class CharacterRosterTests : GameTest
{
    [Fact]
    public void RosterIsSavedAndStaysBetweenRuns()
    {
        var button = Host.Build(() => new GameObject("SelectButton").AddComponent<CharacterSelect>());
        Frames(0.1f);
        // The character chosen here is the one later read back as "ti2". The Powered and Finished
        // flags set below apply to it.
        button.Select("Casei2");
        // After the reload "AC" counts as unlocked, so unlock names go through the same alias
        // lookup as Select. The mixed "AC" and "ac" lookups also show that case is ignored.
        Character.UnlockCharacter("ele");
        Character.UnlockNightMode("Ti2");
        Character.Selected.Powered = true;
        Character.Selected.Finished = true;

        Host.SetDataFolders(Application.persistentDataPath, null); // a new run reads the file back
        Assert.Equal("ti2", Character.Selected.Name);
        Assert.True(Character.IsThisCharacterUnlocked("AC"));
        // UnlockNightMode set only the night flag for ti2, not its unlocked flag.
        Assert.False(Character.IsThisCharacterUnlocked("ti2"));
        Assert.True(Character.IsThisCharacterFinished("casei2"));
        Assert.False(Character.IsThisCharacterFinished("ac"));
        Assert.True(Character.Selected.NightModeUnlocked);
        // Base 35 plus the Powered bonus of 5. This is the same +5 step the alias test shows for
        // ac, going from 40 to 45, and it survives the reload.
        Assert.Equal(35 + 5, Character.Selected.Actios);
        Assert.Equal("ti2", Character.Selected.Name);
    }

    [Fact]
    public void AliasesPoweredBonusVillainFloorAndAllUnlocked()
    {
        // Each pair is an input name and the stored lowercase name it resolves to. "Zed" resolves
        // to itself.
        foreach (var (alias, name) in new[] { ("Ele1", "ac"), ("nitass2", "mel2"), ("Mr. Fluff", "floff"), ("Mrs. Ha", "mrha"),
            ("Lord Terror", "lord fear"), ("Malactik", "malaktic"), ("Prirera Team", "team prirera"), ("Chopper", "chupper"), ("Zed", "zed") })
        {
            Character.Select(alias);
            Assert.Equal(name, Character.Selected.Name);
        }
        // NameCorrector alone keeps the capital letter, so the lowercase "zed" above comes from
        // Select.
        Assert.Equal("Zed", Character.NameCorrector("Zed"));

        Character.Select("ac");
        Assert.Equal(40, Character.Selected.Actios);
        Character.Selected.Powered = true; // powers the second form too
        Assert.Equal(45, Character.Selected.Actios);
        Assert.Equal(50, Character.AC2.Actios);
        // TI was not powered and keeps 30.
        Assert.Equal(30, Character.TI.Actios);

        Character.Select("fluf");
        Assert.Equal(30, Character.Selected.Actios); // nothing stored: the card's minimum
        // 12 is below the floor of 30, so reading it back gives 30. 42 is above the floor and is
        // kept.
        Character.Selected.Actios = 12;
        Assert.Equal(30, Character.Selected.Actios);
        Character.Selected.Actios = 42;
        Assert.Equal(42, Character.Selected.Actios);
        Character.Select("teamprirera");
        Character.Selected.Actios = 7;
        Assert.Equal(7, Character.Selected.Actios); // no floor outside the listed characters

        // Each name is unlocked in turn, and the check stays false until the twelfth one.
        string[] all = { "ac", "ac2", "ti", "ti2", "mel", "mel2", "chupper", "floff", "lordfear", "mrsha", "malactic", "teamprirera" };
        foreach (string n in all)
        {
            Assert.False(Character.AllCharactersUnlocked());
            Character.UnlockCharacter(n);
        }
        Assert.True(Character.AllCharactersUnlocked());
        // Unlocking again only logs, using the name exactly as it was given.
        Character.UnlockCharacter("Lord Fear");
        Assert.Contains(Debug.Logs, l => l.message.Contains("Lord Fear is already unlocked"));
        // None of the unlocks changed the selection made before them.
        Assert.Equal("team prirera", Character.Selected.Name);
    }
}
