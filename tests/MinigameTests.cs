/*
 * Follows the minigame flow. MinigameCharacterSelectionController stores the chosen face and loads
 * Minigame after a delay, which opens a timed Flurry event. Each visit to the ranking scene closes
 * that event, shows the last score and merges it into the saved top five. Ranking loads the
 * ranking level, builds its controller and steps one frame, so the texts are already filled when
 * it returns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MinigameTests : GameTest
{
    static MinigameRankingController Ranking()
    {
        Host.LoadLevel("MinigameRanking");
        MinigameRankingController r = Host.Build(() =>
        {
            var go = new GameObject("Ranking");
            // This object closes the timed event that the Minigame scene opened.
            go.AddComponent<FlurryMingameEndTimeEvent>();
            var c = go.AddComponent<MinigameRankingController>();
            c.LastScore = new GameObject("Last").AddComponent<Text>();
            c.ScoreRank = Enumerable.Range(0, 5).Select(i => new GameObject("Rank" + i).AddComponent<Text>()).ToArray();
            return c;
        });
        Host.Step();
        return r;
    }

    [Fact]
    public void ChoiceLoadsMinigameAndRankingKeepsTopFive()
    {
        Host.RegisterScene("Minigame", () => new GameObject("Flurry").AddComponent<FlurryMinigameTimeEvent>());
        var select = Host.Build(() =>
        {
            var c = new GameObject("Selection").AddComponent<MinigameCharacterSelectionController>();
            c.Images = Enumerable.Range(0, 3).Select(i => new GameObject("Face" + i).AddComponent<Image>()).ToArray();
            return c;
        });
        select.CharacterSelection(2);
        // A second choice made during the delay does not replace the first, so 2 stays stored.
        select.CharacterSelection(0);
        Assert.Equal(2, PPref.MinigameCharacterSelected);
        // Nothing is loaded at 0.9 s, and Minigame is loaded by 1.2 s.
        Frames(0.9f);
        Assert.Empty(Host.LoadedLevels);
        Frames(0.3f);
        Assert.Equal("Minigame", Application.loadedLevelName);
        Assert.Equal(new[] { "Minigame Play Time" }, FlurryAndroid.OpenTimedEvents);

        // First ranking: nothing saved yet, the last score is the whole top five.
        MinigameRankInfo.LastScore = 40;
        var r = Ranking();
        Assert.Empty(FlurryAndroid.OpenTimedEvents);
        Assert.Equal("40", r.LastScore.text);
        Assert.Equal(new[] { "40", "", "", "", "" }, r.ScoreRank.Select(t => t.text));

        // Each score is one ranking visit. After 40, 10, 90, 40, 70 and 60, the list sorted high
        // to low is 90, 70, 60, 40, 40: 10 is dropped and the two 40s are both kept.
        foreach (int score in new[] { 10, 90, 40, 70, 60 }) { MinigameRankInfo.LastScore = score; r = Ranking(); }
        Assert.Equal("60", r.LastScore.text);
        Assert.Equal(new[] { "90", "70", "60", "40", "40" }, r.ScoreRank.Select(t => t.text));
        Assert.Equal(new[] { 90, 70, 60, 40, 40 }, MinigameRankInfo.Top5Score);
        Assert.Empty(Host.Exceptions);
    }
}
