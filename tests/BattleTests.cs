/*
 * Drives the Battles3d scene through Battles3dScene, with Random seeded so each fight repeats.
 * Load picks the hero and map position, loads the scene, steps one frame and caches the Fighter,
 * the ARManager and both fighters' AI. The tests then poke these directly: lives, state,
 * difficulty and attack calls. Play runs a whole battle and returns one string per round, whose
 * first word names that round's winner. Afterwards the tests read the saved progress and the scene
 * loaded next; the AR test builds its own Battles scene instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// Jobs 1 (3D battle) and 2 (AR battle screens), on the example's Battles3d scene and prefabs.
public class BattleTests : GameTest
{
    /// <summary>
    /// Set by Load (the AR test fills f and arm itself); p1 is the player's AI and p2 the enemy's,
    /// as the damage checks show.
    /// </summary>
    Fighter f;
    ARManager arm;
    AI p1, p2;

    // Battles3d for the hero at a map position; after the first frame both fighters stand on their anchors.
    void Load(int mapPosition, string hero = "Ti")
    {
        // A fixed seed makes UnityEngine.Random draws repeat, so the fights asserted below play
        // out the same on every run.
        Random.InitState(8);
        Battles3dScene.Register();
        Character.Select(hero);
        // Set before loading because the scene picks enemy, anchor scale and stage from it, as the
        // table in StageGivesTheEnemyItsScaleTextureAndScenario lists.
        Character.Selected.MapPosition = mapPosition;
        Host.LoadLevel("Battles3d");
        Host.Step();
        f = Object.FindObjectOfType<Fighter>();
        arm = Object.FindObjectOfType<ARManager>();
        p1 = f.p1.GetComponent<AI>();
        p2 = f.p2.GetComponent<AI>();
    }

    // Rounds played with atStart(round) run as each round starts (putting lives on the fighters).
    List<string> Play(Action<int> atStart, Func<int, bool> attack = null)
    {
        // seen holds the last round passed to atStart, so a fight that calls back with rounds 1,
        // 1, 1, 2 runs only atStart(1) and atStart(2).
        int seen = 0;
        return Battles3dScene.Play(r =>
        {
            if (r != seen) atStart(seen = r);
            // The returned bool goes back to Battles3dScene.Play as the attack choice; with no
            // filter it is always true.
            return attack == null || attack(r);
        });
    }

    [Fact]
    public void Battle3dFightsTheStageAndSavesTheWin()
    {
        Load(0);
        Assert.Equal("Ti", f.p1.name);
        Assert.Equal("MiniChupper", f.p2.name);
        Assert.Equal("Escenario5(Clone)", f.escenario3D.transform.GetChild(0).name);
        Assert.Same(p1.anim.transform, Camera.main.GetComponent<SmoothCamera>().target);
        Assert.True(arm.battleAccesScreen.activeSelf);
        Assert.Contains("StartBattle", FlurryAndroid.OpenTimedEvents);
        UICombatManager ui = f.UICombatMgr;
        Assert.Equal("TI", ui.p1Name.text);
        int texts = 0;
        bool defended = false;
        // Called repeatedly during the fight: it records the most DamagePoints texts seen at once
        // and whether the enemy ever defended, and always attacks.
        List<string> rounds = Battles3dScene.Play(r =>
        {
            texts = Math.Max(texts, Object.FindObjectsOfType<DamagePoints>().Length);
            defended |= p2.isDefending;
            return true;
        });
        Assert.Equal(new[] { "Ti at " + f.ttimer.text }, rounds);
        Assert.True(texts > 0 && defended && p1.getHits() > 0 && p1.life < 30);
        // Integer maths comes first: with 17 lives left, 17 * 100 / 30 = 56, then 56 / 100f =
        // 0.56.
        Assert.Equal(p1.life * 100 / 30 / 100f, ui.p1life.fillAmount);
        Assert.True(ui.p2life.fillAmount <= 0);
        Assert.Equal("" + p1.life, ui.p1Actios.text);
        Assert.Equal("0", ui.p2Actios.text);
        // The expected score is 1000, plus 600 minus the number after the timer text's first three
        // characters, plus 100 per attack that missed. For example, 45 read, 10 attacks and 6 hits
        // give 1000 + 555 + 400 = 1955; the check accepts that value or one less.
        int expected = 1000 + 600 - int.Parse(f.ttimer.text.Substring(3)) + 100 * (p1.getNumAttacks() - p1.getHits());
        Assert.InRange(Common.getScore(), expected - 1, expected);
        Assert.Equal(3, PPref.StarsWon);
        Assert.Equal(1, PPref.WonBattles);
        // A win moves the hero from map position 0 to 1 and unlocks them.
        Assert.Equal(1, Character.Selected.MapPosition);
        Assert.True(Character.Selected.Unlocked);
        Assert.Equal("YouWin", Application.loadedLevelName);
        Assert.DoesNotContain("StartBattle", FlurryAndroid.OpenTimedEvents);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ArBattleScreensFollowTheCards()
    {
        Battles3dScene.Register();
        // A custom Battles scene: the standard fight built with false, in test mode, with Ac and
        // MiniChupper placed on the two anchors.
        Host.RegisterScene("Battles", () =>
        {
            Fighter b = Battles3dScene.Build(false);
            b.testMode = true;
            b.p1 = Place("Ac", b.iP1);
            b.p2 = Place("MiniChupper", b.iP2);
        });
        LanguageManager.LoadLanguage("Italian");
        Host.LoadLevel("Battles");
        Host.Step();
        arm = Object.FindObjectOfType<ARManager>();
        f = Object.FindObjectOfType<Fighter>();
        Assert.Equal(Fighter.STATE_FIGHT, f.state);
        Assert.True(f.p2.GetComponent<AI>().startFighting);
        Assert.True(arm.scenarioScreen.activeSelf);
        // The same screen sequence runs for a good card and then a bad card. Finding the board
        // shows card detection, and the card shows battle access. StartFight shows the in-game
        // screen, NextRound(2) writes the Italian round label and returns to battle access, and
        // Reset returns to the scenario screen.
        foreach (Action detected in new Action[] { arm.DetectadaCartaBuenos, arm.DetectadaCartaMalos })
        {
            arm.CartaTableroDetectada("tablero", null);
            Host.Step();
            Assert.True(arm.cardDetectionScreen.activeSelf && !arm.scenarioScreen.activeSelf);
            detected();
            Host.Step();
            Assert.True(arm.battleAccesScreen.activeSelf && !arm.cardDetectionScreen.activeSelf);
            arm.StartFight();
            Host.Step();
            Assert.True(arm.ingameScreen.activeSelf && arm.Popup.Figthing);
            arm.NextRound(2);
            Host.Step();
            Assert.Equal("TURNO 2", arm.TextRounds.text);
            Assert.True(arm.battleAccesScreen.activeSelf && !arm.ingameScreen.activeSelf);
            arm.Reset();
            Host.Step();
            Assert.True(arm.scenarioScreen.activeSelf && !arm.Popup.Figthing);
        }
        // Each pair of won and demo flags maps to the next scene: a real win to YouWin, a real
        // loss to YouLose, and a demo to World either way. The ARManager is looked up again each
        // time because Battles is reloaded.
        foreach (var (won, demo, scene) in new[] { (true, false, "YouWin"), (false, false, "YouLose"), (false, true, "World"), (true, true, "World") })
        {
            Object.FindObjectOfType<ARManager>().FinishBattle(won, demo);
            Host.Step();
            Assert.Equal(scene, Application.loadedLevelName);
            Host.LoadLevel("Battles");
        }
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal("Menu", Application.loadedLevelName);
        LanguageManager.LoadLanguage((string)null);
    }

    static GameObject Place(string name, GameObject anchor)
    {
        // Loaded from Resources by prefab name. Renaming drops the "(Clone)" suffix so names
        // compare as in the other tests, and SetParent with false keeps the prefab's local
        // placement under the anchor.
        var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Characters/" + name));
        go.name = name;
        go.transform.SetParent(anchor.transform, false);
        return go;
    }

    [Fact]
    public void DamageFollowsAttackTypeAndDificultadAndDefenceBlocksIt()
    {
        Load(0);
        // Enemy damage scales with dificultad: its Attack2 takes 2 * 3 = 6 off the player's 30,
        // while the player's Attack2 takes 2 off the enemy's 25.
        p2.dificultad = 3;
        arm.StartFight();
        Host.Step();
        // Both fire at once (the AI can't react while attacking); each one's own shot starts inside its body.
        p2.Attack2();
        arm.Attack2();
        Frames(2.5f);
        Assert.Equal(30 - 2 * 3, p1.life);
        Assert.Equal(25 - 2, p2.life);
        Assert.Equal("24", f.UICombatMgr.p1Actios.text);
        arm.Defense();
        Assert.True(p1.isDefending && p1.anim.GetCurrentAnimatorStateInfo(0).IsName("defensa2"));
        // While the player defends, this enemy attack takes no life, and none of its projectiles
        // remain afterwards.
        p2.state = 100;
        p2.Attack();
        Frames(2f);
        Assert.Equal(24, p1.life);
        Assert.Empty(Shots(p2));
        // Waits up to five seconds for the defense to wear off so the next shots can land.
        Host.Run(5, until: () => !p1.isDefending);
        p2.state = 100;
        p2.Attack();
        arm.Attack();
        Frames(2f);
        // A plain Attack deals 1 times dificultad: the enemy's takes 3 (24 to 21) and the player's
        // takes 1 (23 to 22).
        Assert.Equal(24 - 3, p1.life);
        Assert.Equal(23 - 1, p2.life);
        // A new defense is not ended by the timers of the one before.
        arm.Defense();
        // The second defense starts 3.5 seconds after the first and must still be on one second
        // later.
        Frames(3.5f);
        arm.Defense();
        Frames(1f);
        Assert.True(p1.isDefending);
        Assert.Empty(Host.Exceptions);
    }

    static IEnumerable<Transform> Shots(AI a)
    {
        // Projectiles are child particle systems named "Projectile" plus the AI's own name.
        return a.GetComponentsInChildren<ParticleSystem>().Where(p => p.name == "Projectile" + a.name).Select(p => p.transform);
    }

    [Fact]
    public void PlayerMovesAndDodgesByJumpingOrCrouching()
    {
        Load(0);
        arm.StartFight();
        Host.Step();
        Transform body = p1.anim.transform;
        // Thirty forward moves leave the body x between 100 and 104.01; one move back puts it
        // between 96 and 100.01, and after 0.6 seconds the state is back to 0.
        for (int i = 0; i < 30; i++) f.ControllerMoveForward();
        Assert.InRange(body.position.x, 100f, 104.01f);
        Assert.True(p1.anim.GetCurrentAnimatorStateInfo(0).IsName("walk_front"));
        f.ControllerMoveBackward();
        Assert.InRange(body.position.x, 96f, 100.01f);
        Assert.True(p1.anim.GetCurrentAnimatorStateInfo(0).IsName("walk_back"));
        Frames(0.6f);
        Assert.Equal(0, p1.state);
        foreach (var (dodge, state) in new (Action, string)[] { (f.ControllerJump, "jump"), (f.ControllerCrouch, "crouch") })
        {
            p2.state = 100;
            p2.Attack();
            // Dodges once an enemy shot is in flight with x between 0 and 200, then waits until
            // every shot has x below 0; life staying at 30 shows neither shot hit.
            Host.Run(3, until: () => Shots(p2).Any(s => s.position.x > 0 && s.position.x < 200));
            dodge();
            Assert.True(p1.anim.GetCurrentAnimatorStateInfo(0).IsName(state));
            Host.Run(1, until: () => Shots(p2).All(s => s.position.x < 0));
            Assert.Equal(30, p1.life);
            Frames(0.5f);
        }
        Assert.Equal(2, Shots(p2).Count());
    }

    [Fact]
    public void StageGivesTheEnemyItsScaleTextureAndScenario()
    {
        // Each row is map position, enemy, anchor scale x and stage number. The enemy's material
        // is its name plus (position + 1) % 3, so position 3 gives "Chupper1" and 16 gives
        // "Malaktic2".
        foreach (var (pos, enemy, scale, stage) in new[] { (0, "MiniChupper", 120, 5), (3, "Chupper", 200, 5), (6, "MiniMrFlof", 120, 3),
            (7, "MrFlof", 200, 3), (10, "MiniMrsHa", 120, 2), (11, "MrsHa", 120, 2), (14, "MiniLordFear", 120, 4), (15, "LordFear", 120, 4), (16, "Malaktic", 50, 1) })
        {
            Load(pos);
            Assert.Equal(enemy, f.p2.name);
            Assert.Equal(scale, f.iP2.transform.localScale.x);
            Assert.Equal("Escenario" + stage + "(Clone)", f.escenario3D.transform.GetChild(0).name);
            Assert.Equal(enemy + (pos + 1) % 3, f.p2.GetComponentInChildren<SkinnedMeshRenderer>().material.name);
        }
    }

    [Fact]
    public void AWinWithin75SecondsGivesThreeStars()
    {
        foreach (var (wait, stars) in new[] { (0f, 3), (80f, 2) })
        {
            Host.Reset();
            Load(0);
            // Lives of 1000 against 1 make the first landed hit decide the fight. The filter holds
            // attacks back until wait seconds have passed, so the 80-second run wins late and gets
            // two stars.
            Play(r => { p1.life = 1000; p2.life = 1; }, r => Time.timeSinceLevelLoad > wait);
            Assert.Equal(stars, PPref.StarsWon);
        }
    }

    [Fact]
    public void BossStageIsBestOfThree()
    {
        Load(3);
        // With the enemy at one life each round, Ti wins the first two of three rounds, and the
        // map position moves from 3 to 4.
        Assert.Equal(2, Play(r => p2.life = 1).Count);
        Assert.Equal(LanguageManager.GetText("ROUND").ToUpper() + " 2", arm.TextRounds.text);
        Assert.Equal("YouWin", Application.loadedLevelName);
        Assert.Equal(4, Character.Selected.MapPosition);
        Host.Reset();
        Load(3);
        // Ti wins round 1 and attacks only then; from round 2 Ti has one life, so Chupper wins
        // rounds 2 and 3, the position stays 3 and no battle counts as won.
        List<string> rounds = Play(r => { if (r == 1) p2.life = 1; else p1.life = 1; }, r => r == 1);
        Assert.Equal(new[] { "Ti", "Chupper", "Chupper" }, rounds.Select(r => r.Split(' ')[0]));
        Assert.Equal(LanguageManager.GetText("ROUND").ToUpper() + " 3", arm.TextRounds.text);
        Assert.Equal("YouLose", Application.loadedLevelName);
        Assert.Equal(3, Character.Selected.MapPosition);
        Assert.Equal(0, PPref.WonBattles);
    }

    [Fact]
    public void WinningStage17FinishesTheHeroOnce()
    {
        // Run twice: finishing the last stage again leaves the position at 16 and won battles at
        // 1.
        for (int run = 0; run < 2; run++)
        {
            Load(16, "Mel");
            Play(r => p2.life = 1);
            Assert.Equal("World", Application.loadedLevelName);
            Assert.True(Character.Selected.Finished && PPref.GameBeated);
            Assert.Equal(16, Character.Selected.MapPosition);
            Assert.Equal(1, PPref.WonBattles);
        }
    }

    [Fact]
    public void DemoIsTiAgainstChupperAndSavesNoProgress()
    {
        // The demo flag is cleared on load, and the demo replaces Ac at position 5 with Ti against
        // Chupper on stage 5.
        PPref.ShowMeTheGame = true;
        Load(5, "Ac");
        Assert.False(PPref.ShowMeTheGame);
        Assert.Equal("Ti", f.p1.name);
        Assert.Equal("Chupper", f.p2.name);
        Assert.Equal(200, f.iP2.transform.localScale.x);
        Assert.Equal("Escenario5(Clone)", f.escenario3D.transform.GetChild(0).name);
        Play(r => p2.life = 1);
        Assert.Equal("World", Application.loadedLevelName);
        // Nothing is saved: score, won battles, stars and Ti's position add to 0, and Ac keeps
        // position 5.
        Assert.Equal(0, Common.getScore() + PPref.WonBattles + PPref.StarsWon + Character.TI.MapPosition);
        Assert.Equal(5, Character.AC.MapPosition);
    }
}
