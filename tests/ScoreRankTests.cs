/*
 * Checks score totals, rank rules and rank names in Italian. The rank depends on two things:
 * PPref.WonBattles and how many heroes Unlock has unlocked. PPref.PreviousRank is asserted next to
 * it as the rank one step lower. The second test walks the thresholds. The first ends by checking
 * that RankTraductor writes translated rank text into a Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreRankTests : GameTest
{
    static void Unlock(int heroes)
    {
        // Unlock(n) unlocks the first n names in this order, so Unlock(3) unlocks ac, ti and mel;
        // a count above six would run past the array.
        string[] order = { "ac", "ti", "mel", "ac2", "ti2", "mel2" };
        for (int i = 0; i < heroes; i++) Character.UnlockCharacter(order[i]);
    }

    [Fact]
    public void ScoreAddsUpAndRankNameComesTranslated()
    {
        LanguageManager.LoadLanguage("Italian");
        Common.ResetScore();
        Common.addScore(120);
        Common.addScore(30);
        Assert.Equal(150, PPref.Score);
        Common.setRango(2);
        Assert.Equal(2, Common.getRango());
        Common.setSelCharacterPlayer("Mel");
        Assert.Equal("Mel", Character.Selected.Name);

        Unlock(3);
        PPref.WonBattles = 48;
        // Three heroes and 48 wins are expected to give rank 1, with previous rank 0.
        Assert.Equal(1, PPref.Rank);
        Assert.Equal(0, PPref.PreviousRank);
        Assert.Equal("Apprendista", PPref.GetRankName(PPref.Rank));

        var text = Host.Build(() =>
        {
            var go = new GameObject("RankText");
            var rank = go.AddComponent<RankTraductor>();
            rank.PartOne = "Junior";
            rank.PartTwo = "Master";
            return go.AddComponent<Text>();
        });
        Frames(0.1f);
        // The Text is read after 0.1 s of frames. PartOne and PartTwo were set in English, yet the
        // expected text is two upper-case Italian rank names with an empty line between them.
        Assert.Equal("APPRENDISTA\n\nMAESTRO", text.text);
    }

    [Fact]
    public void RankNeedsBothWonBattlesAndUnlockedHeroes()
    {
        LanguageManager.LoadLanguage("Italian");
        PPref.WonBattles = 200;
        Unlock(2);
        // Two heroes give rank 0 even with 200 wins, so the hero count caps the rank; five heroes
        // allow rank 1 and six allow rank 3.
        Assert.Equal(0, PPref.Rank);
        Unlock(5);
        Assert.Equal(1, PPref.Rank);
        Unlock(6);
        Assert.Equal(3, PPref.Rank);
        PPref.WonBattles = 72;
        // With all six heroes, 72 wins gives rank 2 with previous rank 1, 96 wins gives (3, 2),
        // and 47 wins drops back to 0.
        Assert.Equal(2, PPref.Rank);
        Assert.Equal(1, PPref.PreviousRank);
        PPref.WonBattles = 96;
        Assert.Equal((3, 2), (PPref.Rank, PPref.PreviousRank));
        PPref.WonBattles = 47;
        Assert.Equal(0, PPref.Rank);
        Assert.Equal("Principiante", PPref.GetRankName(0));
        // A negative index is expected to return the top name rather than fail.
        Assert.Equal("Maestro", PPref.GetRankName(-1));
    }
}
