/*
 * Runs one battle between a player character and an enemy. It instantiates both prefabs from
 * Resources, reads their cards to set starting values and forwards button input to the player
 * object by SendMessage. In STATE_FIGHT, each frame it updates the life bars and the clock until
 * one side is dead. EndFight then plays an announcer clip and counts rounds and wins. After a
 * four-second coroutine it either prepares the next round or scores the battle and hands the
 * result to UICombatMgr. The state field gates which calls take effect: characters are replaced
 * only from STATE_WAIT, and Update acts only in STATE_FIGHT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class Fighter : MonoBehaviour {
    /// <summary>
    /// Battle phases: STATE_WAIT allows ChangePlayer and PrepareDemo, STATE_PREWARM holds the
    /// placed characters until StartFight, and STATE_FIGHT lets Update drive the life bars, the
    /// clock and the end-of-fight check.
    /// </summary>
    public const int STATE_WAIT = 0;
    public const int STATE_PREWARM = 1;
    public const int STATE_FIGHT = 2;

    public GameObject iP1;
    public GameObject iP2;
    public GameObject p1;
    public GameObject p2;
    public GameObject escenario3D;
    
    public UICombatManager UICombatMgr;
    public Text ttimer;
    public Button bAtaqueB;
    public int state;
    public bool testMode;
    public bool battles3D;
    public bool showGame;

    private DBCards db;
    private Card c1;
    private Card c2;
    private AI p1AI;
    private AI p2AI;
    private int minutes;
    private int seconds;
    /// <summary>
    /// Life values read from the cards in AdjustPlayers; Update divides by them to get percentages,
    /// so they are the 100% baseline of each round.
    /// </summary>
    private int iP1life;
    private int iP2life;
    /// <summary>
    /// round counts finished rounds and p1winned counts rounds the player won; EndFight also sets
    /// p1winned to 2 directly to mark a won single-round battle.
    /// </summary>
    private int round;
    private int p1winned;
    private bool isDemoMode;
    /// <summary>
    /// Set by the first EndFight call of a round, so the following frames, which still see a dead
    /// fighter, do not repeat it; NextRound clears it.
    /// </summary>
    private bool unavez = false;

    void Start() {
        minutes = 0;
        seconds = 0;

        // Test mode fights with the p1 and p2 already assigned in the scene and starts at once,
        // skipping STATE_PREWARM.
        if (this.testMode) {
            this.p1AI = this.p1.GetComponent<AI>();
            this.p2AI = this.p2.GetComponent<AI>();
            this.p1AI.target = this.p2;
            this.p2AI.target = this.p1;
            this.AdjustPlayers();
            this.StartFight();
        }

        if (this.battles3D) {
            // The ShowMeTheGame preference is consumed here, so the demo battle is forced only on
            // the first start after it was set.
            if (PPref.ShowMeTheGame){
                PPref.ShowMeTheGame = false;
                this.showGame = true;
            }

            if (this.showGame) {
                this.state = STATE_WAIT;
                // Demo battle: the enemy is "Chupper" and the scenery argument is 1, which
                // InstantiateEscenario maps to Escenario5.
                this.PrepareDemo("Chupper");
                this.InstantiateEscenario(1);
            } else {
                Debug.Log("JUEGO NORMAL");
                this.state = STATE_WAIT;
                // Normal play: the selected character fights the enemy of its map stage, on the
                // scenery of stage MapPosition + 1.
                this.ChangePlayer(Character.Selected.Name);
                this.InstantiateEscenario(Character.Selected.MapPosition + 1);
            }
        }

        // Opens a timed analytics event that FinishBattle closes.
        FlurryAndroid.logEvent("StartBattle", true);        
    }

    /// <summary>
    /// Loads card data by the current p1 and p2 names, so both names must already be stripped of
    /// "(Clone)". Each side's life is reset to the card's actios and recorded as that round's 100%
    /// value. This runs for every new round, so lives refill between rounds.
    /// </summary>
    public void AdjustPlayers() {
        this.db = new DBCards();
        this.c1 = this.db.LoadBuenosCardByName(this.p1.name);
        this.c2 = this.db.LoadMalosCardByName(this.p2.name);
        Debug.Log(this.c1 + "  p2.name: " + this.p2.name);
        this.UICombatMgr.SetPlayers(this.c1.defensa, this.c2.defensa, this.c1.actios, this.c2.actios, this.c1.realnombre, this.c2.realnombre);

        this.p1AI.life = this.c1.getActios();
        this.p2AI.life = this.c2.getActios();
        this.iP1life = this.p1AI.life;
        this.iP2life = this.p2AI.life;
        this.p1AI.Reinit();
        this.p2AI.Reinit();
    }

    void Update() {
        if (this.state == STATE_FIGHT) {
            // Integer percentages: a life of 37 out of a starting 120 gives 3700 / 120 = 30.
            this.UICombatMgr.UpdateLifes(this.p1AI.life * 100 / this.iP1life, this.p2AI.life * 100 / this.iP2life);
            // While both fighters are alive the clock runs; once either is dead, EndFight is
            // called every frame, and its unavez guard makes only the first call count.
            if (!this.p1AI.isDeath && !this.p2AI.isDeath) {
                this.setTimer();
            } else {
                this.EndFight();
            }
        }
    }

    public void ChangePositions(GameObject _p1, GameObject _p2) {
        this.iP1 = _p1;
        this.iP2 = _p2;
    }

    /// <summary>
    /// Works only from STATE_WAIT: it clears the current fighters, spawns the named player and its
    /// stage enemy, loads their cards and leaves the battle in STATE_PREWARM until StartFight.
    /// </summary>
    public void ChangePlayer(string name) {
        if (this.state == STATE_WAIT) {
            this.isDemoMode = false;
            this.state = STATE_PREWARM;
            this.RemoveCharacters();
            this.InstatiateCharacters(name, false);
            this.AdjustPlayers();
        }
    }

    /// <summary>
    /// Follows the same path as ChangePlayer, but the given name becomes the enemy and showGame
    /// chooses the player prefab. Demo mode also skips stage scoring and the multi-round rules in
    /// EndFight.
    /// </summary>
    public void PrepareDemo(string maloname) {
        if (this.state == STATE_WAIT) {
            this.isDemoMode = true;
            this.state = STATE_PREWARM;
            this.RemoveCharacters();
            this.InstatiateCharacters(maloname, true);
            this.AdjustPlayers();
        }
    }

    /// <summary>
    /// Has no state guard, so it can start the fight from any state; Update begins checking lives
    /// and the clock on the next frame.
    /// </summary>
    public void StartFight() {
        this.state = STATE_FIGHT;
        this.p1AI.startFighting = true;
        this.p2AI.startFighting = true;
    }

    /// <summary>
    /// Returns to STATE_WAIT and destroys the fighters, so ChangePlayer or PrepareDemo can run
    /// again.
    /// </summary>
    public void Reset() {
        this.isDemoMode = false;
        this.state = STATE_WAIT;
        this.RemoveCharacters();
    }

    public void ControllerStartFight() {
        this.StartFight();
    }

    /// <summary>
    /// Input forwarders: each one sends a message with the move name to the player object and does
    /// nothing while no player is spawned.
    /// </summary>
    public void ControllerAttack() {
        if (this.p1 != null) {
            this.p1.SendMessage("Attack");
        }
    }

    /// <summary>
    /// Second attack with a cooldown. The button component is disabled, and its scale pulses 20
    /// times at 0.4 s each (8 s) before easing back. Its image tints red and back 27 times at 0.3 s
    /// each (about 8.1 s), ending white, and EnableAttackB turns the button back on after 7 s.
    /// </summary>
    public void ControllerAttack2() {
        if (this.p1 != null && this.bAtaqueB.IsActive() == true) {
            this.bAtaqueB.enabled = false;

            this.bAtaqueB.transform.DOScale(new Vector3(0.3055492f,0.3055493f,0.3055493f) * 0.9f,0.4f).SetEase(Ease.InOutSine).SetLoops(20).OnComplete(() => {
                this.bAtaqueB.transform.DOScale(new Vector3(0.3055492f,0.3055493f,0.3055493f),0.4f).SetEase(Ease.InOutSine);
            });

            Image BotoI = this.bAtaqueB.GetComponent<Image>();
            DOTween.To(() => BotoI.color, value => BotoI.color = value, new Color(1f, 0f, 0f, 0.8f), 0.3f).SetEase(Ease.InOutSine).SetLoops(27,LoopType.Yoyo).OnComplete(() => {
                BotoI.color = new Color(1f, 1f, 1f, 0.8f);    
            });

            StartCoroutine(this.EnableAttackB());

            this.p1.SendMessage("Attack2");
        }
    }

    //Special Moves
    public void ControllerAttack3() {
        Debug.Log("APRETA!!!!!!");
        if (this.p1 != null) {
            this.p1.SendMessage("Attack3");
        }
    }

    public void ControllerDefense() {
        if (this.p1 != null) {
            this.p1.SendMessage("Defense");
        }
    }

    public void ControllerMoveForward() {
        if (this.p1 != null) {
            this.p1.SendMessage("MoveForward");
        }
    }

    public void ControllerMoveBackward() {
        if (this.p1 != null) {
            this.p1.SendMessage("MoveBackward");
        }
    }

    public void ControllerJump() {
        if (this.p1 != null) {
            this.p1.SendMessage("Jump");
        }
    }

    public void ControllerCrouch() {
        if (this.p1 != null) {
            this.p1.SendMessage("Crouch");
        }
    }

    //View mgmt
    public void FadeAttack() {
        this.UICombatMgr.Fade();
    }

    //View controls UI Actios
    public void ControlActios(int value, int subtract, int player) {
        this.UICombatMgr.Actios(value, subtract, player);
    }

    /// <summary>
    /// Subtracts hitForce from the actios of whichever card's nombre matches and passes the UI the
    /// old value, the amount and player 1 or 2. A name that matches neither card changes nothing,
    /// and c1 is checked first.
    /// </summary>
    public void AdjustActios(string name_player, int hitForce) {
        if (this.c1.nombre == name_player) {
            this.ControlActios(this.c1.getActios(), hitForce, 1);
            this.c1.setActios(this.c1.getActios() - hitForce);
        } else if (this.c2.nombre == name_player) {
            this.ControlActios(this.c2.getActios(), hitForce, 2);
            this.c2.setActios(this.c2.getActios() - hitForce);
        }
    }

    /// <summary>
    /// Cooldown for ControllerAttack2; the button stays disabled for seven seconds.
    /// </summary>
    IEnumerator EnableAttackB()
    {
        yield return new WaitForSeconds(7f);
        Debug.Log("YA PUEDES VOLVER ATACAR!!!");
        this.bAtaqueB.enabled = true;
    }

    /// <summary>
    /// Runs once per round: it plays the winner's announcer clip, counts the round, then schedules
    /// either NextRound or FinishBattle four seconds later.
    /// </summary>
    private void EndFight() {
        if (!unavez) {
            unavez = true;
            if (this.p1AI.isWinner) {
                this.p1winned++;

                string sound;
                // The clip path uses the winning side's card. Sex 0 picks FINALBATALLA1 to 7 and
                // any other value FINALBATALLA8 to 11, since Random.Range with ints excludes the
                // maximum.
                sound = "Sounds/Announcer/" + PPref.Language + "/";
                if (c1.sex == 0){
                    sound += "FINALBATALLA" + (Random.Range(0, 7) + 1);
                } else {
                    sound += "FINALBATALLA" + (Random.Range(7, 11) + 1);
                }

                this.audio.clip = (AudioClip) Resources.Load (sound);
                this.audio.Play();
            } else {
                string sound;
                sound = "Sounds/Announcer/" + PPref.Language + "/";
                
                if (c2.sex == 0){
                    sound += "FINALBATALLA" + (Random.Range(0, 7) + 1);
                } else {
                    sound += "FINALBATALLA" + (Random.Range(7, 11) + 1);
                }

                this.audio.clip = (AudioClip) Resources.Load (sound);

                this.audio.Play();
            }

            this.round++;

            Debug.Log("P1 WINNED: " + this.p1winned + "   ROUND: " + this.round);
            if (this.isDemoMode == false) {
                
                // Stages whose number MapPosition + 1 is not a multiple of 4 have a single round,
                // and a win sets p1winned to 2 so FinishBattle reports victory.
                if (((Character.Selected.MapPosition + 1) % 4) > 0){
                    if (this.p1AI.isWinner) {
                        this.p1winned = 2;
                    }

                    this.CalculateScore();
                    StartCoroutine(this.FinishBattle());
                    
                }else{
                    

                    // Stages at multiples of 4 are best of three. Winning or losing both of the
                    // first two rounds pushes round to 4 to end early: wins in rounds 1 and 2 give
                    // round 2 and p1winned 2, so round becomes 4 and the battle is scored. A 1-1
                    // split leads to round 3.
                    if (this.round == 2 && this.p1winned == 2){
                        this.round = this.round + 2;
                    }

                    if (this.round == 2 && this.p1winned == 0){
                        this.round = this.round + 2;
                    }

                    if (this.round >= 3) {
                        //calcular score   
                        this.CalculateScore();
                        StartCoroutine(this.FinishBattle());
                    } else {
                        StartCoroutine(this.NextRound());
                    }
                    
                }

            } else {
                // Demo battles end after one round with no scoring.
                if (this.p1AI.isWinner) {
                    this.p1winned = 2;
                }

                StartCoroutine(this.FinishBattle());
            }
        }
    }

    /// <summary>
    /// Clears references, UI and clock, then destroys every object tagged "character", so spawned
    /// fighters must carry that tag to be removed here.
    /// </summary>
    private void RemoveCharacters() {
        int i = 0;
        this.p1 = null;
        this.p2 = null;
        this.UICombatMgr.Reset();

        this.minutes = 0;
        this.seconds = 0;
        this.ttimer.text = "00:00";

        GameObject[] characters = GameObject.FindGameObjectsWithTag("character");
        for (i = 0; i < characters.Length; i ++) {
            Object.DestroyObject(characters[i]);
        }
    }

    /// <summary>
    /// After four seconds it keeps the same fighters, shows round number round + 1, clears the
    /// EndFight guard and reloads lives with AdjustPlayers. The battle then waits in STATE_PREWARM
    /// for StartFight.
    /// </summary>
    private IEnumerator NextRound() {
        yield return new WaitForSeconds(4f);
        this.state = STATE_PREWARM;
        this.UICombatMgr.NextRound(this.round + 1);
        this.unavez = false;

        this.minutes = 0;
        this.seconds = 0;
        this.ttimer.text = "00:00";

        this.AdjustPlayers();
    }

    /// <summary>
    /// After four seconds the battle counts as won only when p1winned is exactly 2; the UI receives
    /// that result together with showGame.
    /// </summary>
    private IEnumerator FinishBattle() {
        yield return new WaitForSeconds(4f);

        bool ganado = false;
        if(this.p1winned == 2){
            ganado = true;
        }
        this.UICombatMgr.FinishBattle(ganado, this.showGame);

        if (!this.battles3D){
            FlurryAndroid.logEvent("FinishBattle_AR");
        } else {
            FlurryAndroid.logEvent("FinishBattle_3D");
        }
        FlurryAndroid.endTimedEvent("StartBattle");
    }

    /// <summary>
    /// Spawns both fighters under iP1 and iP2. In normal play playername is the player and the
    /// enemy comes from the stage. In demo mode playername is the enemy, and the player prefab is
    /// "Ti" with showGame or "Ac" without.
    /// </summary>
    private void InstatiateCharacters(string playername, bool isdemo) {
        string p2name = playername;
        if (isdemo) {           
            if (this.showGame) {
                playername = "Ti";
            } else {
                playername = "Ac";
            }
        }

        Debug.Log("PLAYERNAME: " + playername);

        GameObject objp1 = (GameObject) Instantiate(Resources.Load("Prefabs/Characters/" + playername), Vector3.zero, Quaternion.identity);
        // Removing the clone suffix keeps the object name equal to the prefab name, which
        // Character.Select and the card lookups by p1.name and p2.name rely on.
        objp1.name = objp1.name.Replace("(Clone)", string.Empty);
        objp1.transform.parent = this.iP1.transform;
        objp1.transform.localPosition = new Vector3(0, 0, 0);
        objp1.transform.localRotation = Quaternion.identity;
        objp1.transform.localScale = new Vector3(1, 1, 1);
        this.p1 = objp1;

        // Selecting the player updates Character.Selected, which the stage lookups below read.
        Character.Select(this.p1.name);
        Character.Selected.Powered = false;

        if (!this.showGame) {
            Character.Selected.Unlocked = true;
        }

        // Example: MapPosition 5 gives stage 6 and the enemy MiniMrFlof.
        string enemyname = this.GetEnemyFromEscenario(Character.Selected.MapPosition + 1);
        if (isdemo) {
            enemyname = p2name;
        }

        GameObject objp2 = (GameObject) Instantiate(Resources.Load("Prefabs/Characters/" + enemyname), Vector3.zero, Quaternion.identity);
        objp2.name = objp2.name.Replace("(Clone)", string.Empty);
        objp2.transform.parent = this.iP2.transform;
        objp2.transform.localPosition = new Vector3(0, 0, 0);
        objp2.transform.localRotation = Quaternion.identity;
        objp2.transform.localScale = new Vector3(1, 1, 1);
        this.p2 = objp2;

        this.p1AI = this.p1.GetComponent<AI>();
        this.p2AI = this.p2.GetComponent<AI>();

        // The enemy holder's scale depends on the stage and on 3D mode. Ordinary stages below 17
        // use 1.3 or 120, and stage 17 and above use 0.7 or 50. Stages 4 and 8 use 2.1 or 200, and
        // stages 12 and 16 use 1.7 or 120.
        if (!isdemo) {
            TextureManager tm = this.p2.GetComponent<TextureManager>();
            if(((Character.Selected.MapPosition + 1) % 4) > 0){
                if (!this.battles3D){
                    if (((Character.Selected.MapPosition + 1)) < 17){
                        this.iP2.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);                    
                    }else {
                        this.iP2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);          
                    }
                } else {

                    if (((Character.Selected.MapPosition + 1)) < 17){
                        this.iP2.transform.localScale = new Vector3(120f, 120f, 120f);                    
                    }else {
                        this.iP2.transform.localScale = new Vector3(50f, 50f, 50f);          
                    }
                }

            } else if (((Character.Selected.MapPosition + 1) % 4) == 0){
                if (((Character.Selected.MapPosition + 1)) == 4){
                    if (!this.battles3D){
                        this.iP2.transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
                    } else {

                        this.iP2.transform.localScale = new Vector3(200f, 200f, 200f);
                    }
                } else if (((Character.Selected.MapPosition + 1)) == 8){
                    if (!this.battles3D){
                        this.iP2.transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
                    } else {

                        this.iP2.transform.localScale = new Vector3(200f, 200f, 200f);
                    }
                } else if (((Character.Selected.MapPosition + 1)) == 12){
                    if (!this.battles3D){
                        this.iP2.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
                    } else {
                        this.iP2.transform.localScale = new Vector3(120f, 120f, 120f);
                    }
                } else if (((Character.Selected.MapPosition + 1)) == 16){
                    if (!this.battles3D){
                        this.iP2.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
                    } else {
                        this.iP2.transform.localScale = new Vector3(120f, 120f, 120f);
                    }
                } else if (((Character.Selected.MapPosition + 1)) == 17){
                    if (!this.battles3D){
                        this.iP2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    } else {
                        this.iP2.transform.localScale = new Vector3(50f, 50f, 50f);
                    }
                }
            }

            if (tm) {
                // The texture variant is the stage number modulo 3, so stage 6 uses 0 and stage 7
                // uses 1.
                tm.ChangeTexture((Character.Selected.MapPosition + 1) % 3);
            }
        } else {
            //demo
            if (!this.battles3D){
                if(p2name.ToLower() != "malaktic"){
                    this.iP2.transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
                } else {
                    this.iP2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }
            } else {
                    this.iP2.transform.localScale = new Vector3(200f, 200f, 200f);
            }
        }

        this.p1AI.target = this.p2;
        this.p2AI.target = this.p1;

        // In 3D battles the main camera's SmoothCamera follows the player's anim transform.
        if (this.battles3D) {
            this.p1AI.battles3D = this.battles3D;
            SmoothCamera cam = Camera.main.GetComponent<SmoothCamera>();
            cam.target = this.p1AI.anim.transform;
        }
    }

    /// <summary>
    /// Maps a stage number to a scenery prefab and parents it under escenario3D. Stages up to 4 use
    /// Escenario5, 5 to 8 use Escenario3, 9 to 12 use Escenario2, 13 to 16 use Escenario4, and
    /// anything higher uses Escenario1.
    /// </summary>
    private void InstantiateEscenario(int selEscenario) {
        if (selEscenario <= 4) {
            selEscenario = 5;
        } else if (selEscenario > 4 && selEscenario <= 8) {
            selEscenario = 3;
        } else if (selEscenario > 8 && selEscenario <= 12) {
            selEscenario = 2;
        } else if (selEscenario > 12 && selEscenario <= 16) {
            selEscenario = 4;
        } else {
            selEscenario = 1;
        }
        Debug.Log("Battles3D-> Que escenario? " + selEscenario);
        
        GameObject objE = (GameObject) Instantiate(Resources.Load("Prefabs/Envio3D/Escenario" + selEscenario), Vector3.zero, Quaternion.identity);
        objE.transform.parent = this.escenario3D.transform;

        // Sceneries 2, 4 and 5 get a fixed local rotation after parenting; 1 and 3 keep the
        // prefab's orientation.
        if (selEscenario == 2) {
            objE.transform.localRotation = new Quaternion(0,180,0,0);
        } else if (selEscenario == 4) {
            objE.transform.localEulerAngles = new Vector3(0,180,0);
        } else if (selEscenario == 5) {
            objE.transform.localEulerAngles = new Vector3(0,90,0);
        }
    }

    /// <summary>
    /// Stage enemies: the first three stages of each group of four use the Mini version, and the
    /// fourth uses the full one (Chupper, MrFlof, MrsHa, LordFear); stage 17 is Malaktic.
    /// </summary>
    private string GetEnemyFromEscenario(int selEscenario) {
        if (selEscenario <= 3) {
            return "MiniChupper";
        } else if (selEscenario == 4) {
            return "Chupper";
        }

        if (selEscenario > 4 && selEscenario <= 7) {
            return "MiniMrFlof";
        } else if (selEscenario == 8) {
            return "MrFlof";
        }

        if (selEscenario > 8 && selEscenario <= 11) {
            return "MiniMrsHa";
        } else if (selEscenario == 12) {
            return "MrsHa";
        }

        if (selEscenario > 12 && selEscenario <= 15) {
            return "MiniLordFear";
        } else if (selEscenario == 16) {
            return "LordFear";
        }
        
        if (selEscenario == 17) {
            return "Malaktic";
        }

        // Any stage above 17 falls back to Chupper.
        return "Chupper";
    }

    /// <summary>
    /// Scores the finished battle for the player: 100 per attack, minus 100 per hit taken, plus a
    /// time bonus, never below zero. A win also sets stars, advances map progress and adds another
    /// 1000.
    /// </summary>
    private void CalculateScore() {
        //Calculate score
        int score = 0;
        int faster = 0;

        Card c1 = this.db.LoadBuenosCardByName(this.p1.name);

        // Time bonus from a 600-second base: a fight of 1:10 gives 600 - 70 = 530, and fights
        // longer than ten minutes give a negative bonus.
        faster = 600 - ((this.minutes * 60) + this.seconds);
        score += (this.p1AI.getNumAttacks() * 100);
        score -= (this.p1AI.getHits() * 100);
        score += faster;

        // Example: 5 attacks, 2 hits and a 530 bonus give 500 - 200 + 530 = 830; a negative total
        // is stored as 0.
        if (score < 0) {
            score = 0;
        }

        Common.addScore(score);
        
        Debug.Log("SCORE FINAL: " + Common.getScore() + "  NUMATTACKS:  " + this.p1AI.getNumAttacks() + "  HITS:  " + this.p1AI.getHits() + "  TIEMPOFINAL: " + (faster));

        if (this.p1winned == 2) {
            PPref.StarsWon = 1; //1 star        
            // Three stars when the fight took 75 seconds or less (a bonus of 525 or more),
            // otherwise two.
            if (faster >= 525) {
                PPref.StarsWon = 3;
            } else {
                PPref.StarsWon = 2;
            }            

            // Progress advances only outside showGame. Below stage 17 the character moves to the
            // next map position and WonBattles grows. At stage 17 the character is marked finished
            // and GameBeated is set, with the win counted only the first time.
            c1.setPosInWorld(c1.getPosInWorld() + 1);
            if (!this.showGame) {
                Character.Select(this.p1.name);
                if ((Character.Selected.MapPosition + 1) < 17) {
                    PPref.WonBattles++;
                    Character.Selected.MapPosition++;
                }
                else if ((Character.Selected.MapPosition + 1) == 17) {

                    if (!Character.Selected.Finished){
                        PPref.WonBattles++;
                    }
                    Character.Selected.Finished = true;
                    PPref.GameBeated = true;
                }
            }

            Common.addScore(1000);
        }
    }

    /// <summary>
    /// Called every frame during the fight. It schedules AddSeconds one second ahead and redraws
    /// the clock as MM:SS with leading zeros, so 3 minutes 7 seconds shows 03:07.
    /// </summary>
    void setTimer() {
        this.Invoke("AddSeconds", 1.0f);
        string sseconds = string.Empty;
        string sminutes = string.Empty;

        if (this.seconds < 10) {
            sseconds = "0";
        }

        if (this.minutes < 10) {
            sminutes = "0";
        }

        this.ttimer.text = sminutes + this.minutes + ":" + sseconds + this.seconds;
    }

    /// <summary>
    /// Advances the clock by one second and rolls 60 seconds into a minute. CancelInvoke drops the
    /// AddSeconds calls queued by later frames, so the clock moves about once per second instead of
    /// once per frame.
    /// </summary>
    void AddSeconds() {
        this.seconds++;

        if (this.seconds >= 60) {
            this.seconds = 0;
            this.minutes++;
        }

        this.CancelInvoke();
    }
}
