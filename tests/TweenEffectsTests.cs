/*
 * Puts each tween effect on a fresh Graphic, steps frames and samples values to check progress at
 * known times. Fx builds one object per effect inside Host.Build. Record then steps and samples
 * once per frame, so sample i lies i/30 s after Start. Near compares a value within a tolerance.
 * The three tests cover fades and colours, moves, scales and turns, and bar fills with number
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 23: tween effects, and the tween rules they rest on.
public class TweenEffectsTests : GameTest
{
    // A graphic G with effect E, its fields set as the inspector would (inside Host.Build).
    static G Fx<G, E>(Action<E> set = null) where G : Graphic where E : Component
    {
        // The RectTransform is added when the object is created, so UI graphics and
        // RectTransform-based effects have one from the start.
        var go = new GameObject(typeof(E).Name, typeof(RectTransform));
        var g = go.AddComponent<G>();
        var e = go.AddComponent<E>();
        // The settings run before the effect's Start, so they act like inspector values.
        set?.Invoke(e);
        return g;
    }

    // Steps frames, sampling after each; s[i] is taken i/30 s after the frame where Start runs.
    static List<float[]> Record(int frames, Func<float[]> take)
    {
        var s = new List<float[]>();
        // Gives frames + 1 samples; the first is taken after the first step.
        for (int i = 0; i <= frames; i++) { Host.Step(); s.Add(take()); }
        return s;
    }

    /// <summary>
    /// The default tolerance is 0.06.
    /// </summary>
    static void Near(float want, float got, float tol = .06f) { Assert.InRange(got, want - tol, want + tol); }

    /// <summary>
    /// Maps an Euler z angle in [0, 360) to [-180, 180); for 350, (350 + 540) % 360 - 180 = 170 -
    /// 180 = -10.
    /// </summary>
    static float Z(Graphic g) { return (g.transform.eulerAngles.z + 540) % 360 - 180; }

    [Fact]
    public void FadesAndColoursRunOverFrames()
    {
        Graphic[] g = null;
        Host.Build(() => g = new Graphic[] {
            Fx<Image, AlphaTween>(a => a.EaseEffect = Ease.Linear), Fx<Text, AlphaTween>(a => a.IsText = true), Fx<Image, ColorTween>(),
            Fx<Image, MultipleColorsTween>(m => { m.Colors = new[] { Color.red, new Color(0, 1, 0) }; m.EffectTime = 1; }),
            Fx<Text, DamagePoints>(), Fx<Image, testTween2>(t => t.Boto = t.transform) });
        // BotoTween is started by hand before recording, so its samples begin at the first frame.
        g[5].GetComponent<testTween2>().BotoTween();
        var s = Record(93, () => new[] { g[0].color.a, g[1].color.a, g[2].color.r, g[3].color.r, g[3].color.g,
            g[4].transform.position.y, g[4].color.a, g[5].transform.localScale.x, g[5].color.g });
        // The linear alpha is 0.5 at frame 15 (0.5 s) and exactly 1 at 1 s; the text fade is
        // expected to match.
        Near(.5f, s[15][0]); Near(1, s[30][0], 0); Near(.5f, s[15][1]); Near(1, s[30][1], 0);
        // ColorTween red is 0.5 at 0.5 s, 0 at 1 s and 1 at 2 s.
        Near(.5f, s[15][2]); Near(0, s[30][2]); Near(1, s[60][2]);
        // With EffectTime 1, green is 0.5, then 0, then 0.5, then 1 at each half second, and red
        // is 0.5 at 1.5 s.
        Near(.5f, s[15][4]); Near(0, s[30][4]); Near(.5f, s[45][3]); Near(.5f, s[45][4]); Near(1, s[60][4]);
        // DamagePoints rises to y 25 by 2 s while fading to 0. Its object is then destroyed, which
        // Unity's null check on g[4] shows.
        Near(21.9f, s[30][5], .5f); Near(.5f, s[30][6]); Near(25, s[60][5], .01f); Near(0, s[60][6]);
        Assert.True(g[4] == null);
        // testTween2 scale x is near 0.93 at frame 2 and 0.9 at frame 6; green is 1 at frame 5,
        // near 0.29 at frame 8 and 0 at frame 15.
        Near(.93f, s[2][7], .03f); Near(1, s[5][8], 0); Near(.9f, s[6][7], 0); Near(.29f, s[8][8], .03f); Near(0, s[15][8], 0);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void MovesScalesAndTurnsRunOverFrames()
    {
        Graphic[] g = null;
        Host.Build(() => g = new Graphic[] {
            Fx<Image, ArrowEffect>(a => { a.FirstTime = 1; a.SecondTime = 1; }),
            Fx<Image, BattleButtonEffect>(b => b.transform.localScale = new Vector3(.5f, .5f, 1)),
            Fx<Image, LevitateEffect>(l => { l.Duration = 1; l.transform.position = new Vector3(0, 10, 0); }),
            Fx<Image, PositionTween>(p => { p.FromPosition = new Vector2(0, -200); p.DelayTime = .5f; }),
            Fx<Image, ScaleTween>(), Fx<Image, ScaleProTween>(p => { p.EffectTime = 1; p.Loop = true; }), Fx<Image, MenuRotation>(),
            Fx<Image, RandomRotationTween>(), Fx<Image, RotateTween>(r => r.transform.eulerAngles = new Vector3(10, 20, 0)) });
        var s = Record(150, () => new[] { g[0].rectTransform.anchoredPosition.x, g[1].transform.localScale.x, g[2].transform.position.y,
            g[3].rectTransform.anchoredPosition.y, g[4].transform.localScale.x, g[5].transform.localScale.x, Z(g[6]), Z(g[7]), Z(g[8]),
            g[8].transform.eulerAngles.x, g[8].transform.eulerAngles.y });
        // With FirstTime and SecondTime 1, the arrow x is 50 at 0.5 s, 100 at 1 s and 0 at 2 s,
        // then 50 again at 2.5 s, so the motion repeats.
        Near(50, s[15][0], 1); Near(100, s[30][0], 1); Near(0, s[60][0], 1); Near(50, s[75][0], 1);
        // From scale 0.5, BattleButtonEffect reaches 1 near frame 39 and is back at 0.5 by frame
        // 69, still 0.5 at frame 78.
        Near(.5f, s[9][1]); Near(1, s[39][1]); Near(.75f, s[54][1]); Near(.5f, s[69][1]); Near(.5f, s[78][1]);
        // From y 10, LevitateEffect is at 40 at 1 s and back at 10 at 2 s.
        Near(31.2f, s[15][2], .5f); Near(40, s[30][2], .1f); Near(10, s[60][2], .1f);
        // PositionTween holds at -200 through its 0.5 s delay and reaches 0 at 1.5 s.
        Near(-200, s[14][3], 0); Near(-100, s[30][3], 12); Near(0, s[45][3], 0);
        // ScaleTween is 1.5 at 0.5 s and exactly 1 at 1 s. The looped ScaleProTween peaks at 2
        // near frame 31 and is 1 again at frame 61.
        Near(1.5f, s[15][4]); Near(1, s[30][4], 0); Near(1.5f, s[15][5]); Near(2, s[31][5]); Near(1, s[61][5]);
        // The random turns: InOutQuad is halfway at half time, InSine at two thirds.
        Near(s[150][6] / 2, s[75][6], 1); Assert.InRange(s[150][6], -100, 99);
        // RotateTween keeps its starting x of 10 and y of 20 while only z turns.
        Near(s[21][7] / 2, s[14][7], 1); Near(s[21][8] / 2, s[14][8], 1); Near(10, s[21][9], .1f); Near(20, s[21][10], .1f);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BarsFillAndNumbersSlowDownOverFrames()
    {
        Graphic[] g = null;
        Host.Build(() => g = new Graphic[] {
            Fx<Image, ProgressiveBarTween>(b => b.GetComponent<Image>().fillAmount = .8f),
            Fx<Image, ProgressiveBarTween>(b => { b.CustomPercentage = true; b.Percentage = 50; }), Fx<Image, GraphicBarAnimation>(),
            Fx<Image, LifeController>(l => { l.LifeImage = l.GetComponent<Image>(); l.LifeText = new GameObject("Life").AddComponent<Text>(); }),
            Fx<Text, RandomNumbers>(n => n.Finite = true) });
        var life = g[3].GetComponent<LifeController>();
        // GraphicBarAnimation's first random fill and time, drawn again by its Start.
        UnityEngine.Random.InitState(7);
        float to = UnityEngine.Random.Range(0f, 1f), time = UnityEngine.Random.Range(.5f, 4f);
        UnityEngine.Random.InitState(7);
        // Hit runs before the first frame, so the life bar animates from the first sample.
        life.Hit(40);
        var texts = new List<string>();
        var s = Record(150, () =>
        {
            texts.Add(((Text)g[4]).text);
            return g.Take(4).Select(i => ((Image)i).fillAmount).Append(g[4].GetComponent<RandomNumbers>().ChangeSpeedMax).ToArray();
        });
        // The first bar animates up to its preset 0.8, at 0.4 by 1.5 s. With CustomPercentage and
        // Percentage 50, the second aims at 0.5.
        Near(.4f, s[45][0]); Near(.8f, s[90][0], 0); Near(.25f, s[45][1]); Near(.5f, s[90][1], 0);
        // For a drawn time of 2 s, sample 30 must lie between 30% and 70% of the target, and
        // sample 60 must be at the target.
        Assert.InRange(s[(int)(time * 15)][2], to * .3f, to * .7f); Near(to, s[(int)MathF.Round(time * 30)][2], .03f);
        // After Hit(40) the fill is near 0.8 at frame 9 and 0.6 by 3 s, and the text shows 60.
        Near(.8f, s[9][3], .02f); Near(.6f, s[90][3], 0); Assert.Equal("60", life.LifeText.text);
        // ChangeSpeedMax is near 0.33 at frame 44 and reaches 1 by 3 s.
        Near(.33f, s[44][4], .02f); Near(1, s[90][4], 0);
        // With Finite set, the text starts as 14 digits, changes often in the first second, and
        // holds one value over the last 26 samples.
        Assert.Matches("^[0-9]{14}$", texts[0]);
        Assert.True(texts.Take(30).Distinct().Count() > 5);
        Assert.Single(texts.Skip(125).Distinct());
        Assert.Empty(Host.Exceptions);
    }
}
