// Unity's part for the 3D battle: the Battles3d scene and the Resources prefabs as the editor holds them, and
// the frames with the player's presses on the scene's buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Battles3dScene
{
    /// <summary>
    /// Animator state names added after idle. FighterPrefab passes true as AddState's last argument
    /// only for names starting with "walk", and for idle.
    /// </summary>
    static readonly string[] States = { "walk_front", "walk_back", "jump", "crouch", "ataque1", "ataque2", "ataqueBrutal",
        "defensa1", "defensa2", "defensa3", "hit", "win", "lost" };

    // Registers the Battles3d scene and the prefabs under Resources/Prefabs.
    public static void Register()
    {
        // The scene is registered as a factory, so Build runs each time Battles3d loads. The true
        // argument marks it as Battles3d rather than the AR Battles scene.
        Host.RegisterScene("Battles3d", () => Build(true));
        // Both particles are built once through Host.Asset and shared by every fighter prefab. The
        // projectile gets speed 400 and a trigger sphere of radius 10. The explosion's radius of 0
        // fails Particle's check, so it gets no collider.
        GameObject shot = Host.Asset(() => Particle("Projectile", 400, 10)), boom = Host.Asset(() => Particle("Explosion", 0, 0));
        var db = new DBCards();
        // Every card from both lists becomes a prefab under Prefabs/Characters, keyed by its
        // nombre.
        foreach (Card c in db.buenos_cartas.Concat(db.malos_cartas))
        {
            // These locals are declared inside the loop body, so each registered lambda captures
            // its own card's name and flag.
            string name = c.nombre;
            // A card counts as AI-controlled exactly when it appears in malos_cartas.
            bool isAI = db.malos_cartas.Contains(c);
            Host.RegisterPrefab("Prefabs/Characters/" + name, () => FighterPrefab(name, isAI, shot, boom));
        }
        // Stage prefabs Escenario1 to Escenario5 are empty GameObjects named after their own path.
        for (int i = 1; i <= 5; i++)
        {
            string name = "Escenario" + i;
            Host.RegisterPrefab("Prefabs/Envio3D/" + name, () => new GameObject(name));
        }
    }

    static GameObject Particle(string name, float speed, float radius)
    {
        var go = new GameObject(name);
        go.AddComponent<ParticleSystem>().startSpeed = speed;
        if (radius > 0) { var s = go.AddComponent<SphereCollider>(); s.isTrigger = true; s.radius = radius; }
        return go;
    }

    /// <summary>
    /// The root is tagged "character". The Animator sits on a child "body" at the root's origin,
    /// and "pointAttack" sits half a unit above the root.
    /// </summary>
    static GameObject FighterPrefab(string name, bool isAI, GameObject shot, GameObject boom)
    {
        var root = new GameObject(name) { tag = "character" };
        AI ai = root.AddComponent<AI>();
        ai.isAI = isAI;
        ai.ad1 = root.AddComponent<AudioSource>();
        ai.ad2 = root.AddComponent<AudioSource>();
        ai.pointAttack = Child<Transform>("pointAttack", root, new Vector3(0, 0.5f, 0));
        ai.anim = Child<Animator>("body", root, Vector3.zero);
        // The fold starts from a controller holding Layer1.idle and adds one Layer1 state per name
        // in States. That gives idle plus 13 states, provided AddState returns the controller it
        // was called on.
        ai.anim.runtimeAnimatorController = States.Aggregate(new RuntimeAnimatorController().AddState("Layer1.idle", 1, true),
            (ctl, s) => ctl.AddState("Layer1." + s, 1, s.StartsWith("walk")));
        var box = ai.anim.gameObject.AddComponent<BoxCollider>();
        // The trigger box is 1 by 2 by 1 with its centre 1 unit up, so it spans the body from y 0
        // to y 2.
        box.isTrigger = true; box.size = new Vector3(1, 2, 1); box.center = new Vector3(0, 1, 0);
        ai.anim.gameObject.AddComponent<ColliderDetect>();
        // All per-attack arrays have three slots, one per attack. Arrays created with new hold
        // null in every entry.
        ai.changePointAttack = new Transform[3];
        ai.particlesPrepareAttack = new GameObject[3];
        ai.particlesAfterAttack = new GameObject[3];
        // Every attack slot references the same projectile and explosion instances.
        ai.particlesAttack = new[] { shot, shot, shot };
        ai.particlesExplodes = new[] { boom, boom, boom };
        ai.particlesExtraExplodes = boom;
        ai.audiosDefensas = new AudioClip[3]; ai.audiosAtaques = new AudioClip[3];
        ai.audiosImpactos = new AudioClip[3]; ai.audiosDisparos = new AudioClip[3];
        // Per-attack tuning for the three slots. Only the third slot differs, with timeAttack 1
        // against 0.5 and multipleExplosions 3 against 0.
        ai.timeAttack = new[] { 0.5f, 0.5f, 1f };
        ai.multipleAttacks = new[] { 1f, 1f, 1f };
        ai.intervalAttacks = new[] { 0.1f, 0.1f, 0.1f };
        ai.multipleExplosions = new[] { 0f, 0f, 3f };
        // Only malos_cartas fighters get a TextureManager. For a card named X, its three materials
        // are X0 to X2 and its night set is XNight0 to XNightNight2.
        if (isAI)
        {
            TextureManager tm = root.AddComponent<TextureManager>();
            tm.parts = new[] { ai.anim.gameObject.AddComponent<SkinnedMeshRenderer>() };
            tm.materials = Enumerable.Range(0, 3).Select(i => new Material { name = name + i }).ToArray();
            tm.NightMaterial = Enumerable.Range(0, 3).Select(i => new Material { name = name + "Night" + i }).ToArray();
        }
        return root;
    }

    /// <summary>
    /// Parenting happens before localPosition is set, so at is relative to the parent. With a null
    /// parent it is a world position. GetComponent is tried first because a GameObject already
    /// carries its Transform.
    /// </summary>
    static T Child<T>(string name, GameObject parent, Vector3 at) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = at;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static T UI<T>(string name, GameObject parent) where T : Component
    {
        T c = Child<T>(name, parent, Vector3.zero);
        c.gameObject.AddComponent<RectTransform>();
        return c;
    }

    // The battle scene's objects; battles3D is Battles3d's, off for the AR Battles scene.
    public static Fighter Build(bool battles3D)
    {
        // Everything built here goes under this Canvas except the ARManager, the camera, the
        // Fighter and the three parentless spawn objects.
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        UICombatManager ui = UI<UICombatManager>("UICombatManager", canvas);
        ui.CharacterTopBar1 = UI<RectTransform>("CharacterTopBar1", canvas).gameObject;
        ui.CharacterTopBar2 = UI<RectTransform>("CharacterTopBar2", canvas).gameObject;
        ui.LifePoints1 = UI<RectTransform>("LifePoints1", ui.CharacterTopBar1);
        ui.LifePoints2 = UI<RectTransform>("LifePoints2", ui.CharacterTopBar2);
        ui.p1life = UI<Image>("p1life", ui.CharacterTopBar1);
        ui.p2life = UI<Image>("p2life", ui.CharacterTopBar2);
        ui.p1Actios = UI<Text>("p1Actios", ui.CharacterTopBar1);
        ui.p2Actios = UI<Text>("p2Actios", ui.CharacterTopBar2);
        ui.p1Name = UI<Text>("p1Name", ui.CharacterTopBar1);
        ui.p2Name = UI<Text>("p2Name", ui.CharacterTopBar2);
        ui.fader = UI<RawImage>("fader", canvas);
        // DamageText is a parentless asset built once through Host.Asset and carrying a
        // DamagePoints component.
        ui.DamageText = Host.Asset(() => { var t = UI<Text>("DamageText", null); t.gameObject.AddComponent<DamagePoints>(); return t.gameObject; });

        // The ARManager lives on its own GameObject. The same instance is stored in ui.armng.
        ARManager arm = ui.armng = new GameObject("ARManager").AddComponent<ARManager>();
        arm.battles3D = battles3D;
        arm.Popup = UI<CounterPopup>("CounterPopup", canvas);
        arm.Popup.PopUp = UI<RectTransform>("PopUp", arm.Popup.gameObject).gameObject;
        arm.TextRounds = UI<Text>("TextRounds", canvas);
        // Each screen is created under the canvas and starts inactive.
        GameObject Panel(string n) { GameObject s = UI<RectTransform>(n, canvas).gameObject; s.SetActive(false); return s; }
        arm.scenarioScreen = Panel("scenarioScreen");
        arm.cardDetectionScreen = Panel("cardDetectionScreen");
        arm.cardDetectedScreen = Panel("cardDetectedScreen");
        arm.battleAccesScreen = Panel("battleAccesScreen");
        arm.ingameScreen = Panel("ingameScreen");
        arm.Popup.PopUp.SetActive(false);

        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<SmoothCamera>();
        // The camera's x of 200 is midway between iP1 at x 0 and iP2 at x 400.
        cam.transform.position = new Vector3(200, 100, -600);

        Fighter f = new GameObject("FighterAI").AddComponent<Fighter>();
        f.battles3D = battles3D;
        f.UICombatMgr = ui;
        f.ttimer = UI<Text>("timer", arm.ingameScreen);
        f.bAtaqueB = UI<Button>("bAtaqueB", arm.ingameScreen);
        f.bAtaqueB.image = f.bAtaqueB.gameObject.AddComponent<Image>();
        // The fighters stand 400 apart on x and face away from each other: AI.Shoot turns each shot round.
        f.iP1 = Child<Transform>("iP1", null, Vector3.zero).gameObject;
        f.iP1.transform.localEulerAngles = new Vector3(0, -90, 0);
        f.iP1.transform.localScale = Vector3.one * 100;
        f.iP2 = Child<Transform>("iP2", null, new Vector3(400, 0, 0)).gameObject;
        f.iP2.transform.localEulerAngles = new Vector3(0, 90, 0);
        // Main prints the name of this object's first child.
        f.escenario3D = Child<Transform>("escenario3D", null, Vector3.zero).gameObject;
        return f;
    }

    // The player's part: StartFight on the battle access screen, Attack2 and Attack while fighting (when
    // attack(round) says so); frames run until another scene loads. Gives each round's winner and time.
    public static List<string> Play(Func<int, bool> attack = null, float seconds = 1200)
    {
        var rounds = new List<string>();
        // The loop stops when a different level loads or after seconds of simulated time. Each
        // step is 1/30 s, so the default 1200 allows about 36000 frames.
        string scene = Application.loadedLevelName;
        ARManager arm = Object.FindObjectOfType<ARManager>();
        Fighter f = Object.FindObjectOfType<Fighter>();
        AI p1 = null, p2 = null;
        bool over = false;
        for (float t = 0; Application.loadedLevelName == scene && t < seconds; t += 1f / 30)
        {
            // A round starts when the access screen is showing and the Fighter is in prewarm. The
            // fighters are fetched again for that round, and a null placeholder is added so the
            // current round is always the last entry.
            if (arm.battleAccesScreen.activeSelf && f.state == Fighter.STATE_PREWARM)
            {
                arm.StartFight();
                p1 = f.p1.GetComponent<AI>(); p2 = f.p2.GetComponent<AI>();
                rounds.Add(null);
            }
            // p1 and p2 are assigned together, so checking p1 for null also guards p2.
            bool end = p1 != null && (p1.isDeath || p2.isDeath);
            // The text is written only on the first frame a death is seen, because over holds the
            // previous frame's end. The winner is p1 if p1.isWinner is set, otherwise p2, giving
            // text such as "Ac at 42".
            if (end && !over) rounds[rounds.Count - 1] = (p1.isWinner ? p1 : p2).name + " at " + f.ttimer.text;
            over = end;
            // The attack callback gets the 1-based number of the current round. With no callback,
            // Attack2 and then Attack are pressed on every frame until the round ends.
            if (p1 != null && !end && (attack == null || attack(rounds.Count))) { arm.Attack2(); arm.Attack(); }
            Host.Step();
        }
        // A round whose end was never seen before the loop stopped stays null.
        return rounds;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        Host.SetDataFolders(null, null);
        string[] heroes = new DBCards().buenos_cartas.Select(c => c.nombre).ToArray();
        // The check compares the NameCorrector result against hero names, ignoring case, but
        // Select is then given args[0] as typed.
        if (args.Length > 0 && !heroes.Contains(Character.NameCorrector(args[0]), StringComparer.OrdinalIgnoreCase))
        {
            Console.WriteLine("No fighter named " + args[0] + "; fight with one of: " + string.Join(", ", heroes));
            Environment.Exit(1);
        }
        if (args.Length > 0) Character.Select(args[0]);
        else if (Character.Selected.Name == "") Character.Select("Ac");
        Battles3dScene.Register();
        Application.LoadLevel("Battles3d");
        Host.Step();
        // The Fighter lookup, and the reads of p1, p2 and escenario3D's child, come only after two
        // frames have been stepped.
        Host.Step();
        Fighter f = Object.FindObjectOfType<Fighter>();
        // showGame prints "Demo". Otherwise MapPosition is shown 1-based, so position 0 prints
        // Stage 1.
        Console.WriteLine((f.showGame ? "Demo" : "Stage " + (Character.Selected.MapPosition + 1)) + ": " + f.p1.name + " against " + f.p2.name
            + " on " + f.escenario3D.transform.GetChild(0).name);
        List<string> rounds = Battles3dScene.Play();
        for (int i = 0; i < rounds.Count; i++) Console.WriteLine("Round " + (i + 1) + ": " + rounds[i]);
        // The winner is the first word of each round, taken by majority. Grouping keeps first-seen
        // order and the sort is stable, so a tie goes to the name that won first. For example, "Ac
        // at 30", "Ti at 12", "Ac at 5" gives Ac.
        string winner = rounds.Select(r => r.Split(' ')[0]).GroupBy(w => w).OrderByDescending(g => g.Count()).First().Key;
        Console.WriteLine("Winner: " + winner);
        Console.WriteLine("Score: " + Common.getScore() + ", stars: " + PPref.StarsWon + ", won battles: " + PPref.WonBattles
            + ", " + Character.Selected.Name + "'s map position: " + Character.Selected.MapPosition);
        Console.WriteLine("Scene loaded: " + Application.loadedLevelName);
    }
}
