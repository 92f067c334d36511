/*
 * Runs one side of a card duel, for the player or an AI-driven fighter, as an integer state
 * machine that Update advances each frame from animation progress and coroutine timers. Attack,
 * Defense and the move methods set the state and play Animator states; an attack waits per-type
 * delays in ShootTimed, then Shoot spawns named projectiles. When a projectile touches a trigger,
 * ColliderDetect relays it to DetectCollision on the fighter that was hit, which applies damage
 * scaled by the attacker's dificultad, updates both fighters' states and reports to the shared
 * Fighter object. Between actions the animated body drifts back to this object's position, its
 * home point.
 */
using UnityEngine;
using System.Collections;
using System;

public class AI : MonoBehaviour
{

    public const int STATE_MOVING = 200; //solo se movera cuando los jugaadores le muevan por indicacion
    public const int STATE_JUMPING = 201;
    public const int STATE_CROUCHING = 202;

    /// <summary>
    /// False marks the player side; it picks the card lookup in Start, the state a finished action
    /// returns to, and whether ManageAI runs.
    /// </summary>
    public bool isAI = true;
    /// <summary>
    /// Scales the damage this fighter deals when it is the AI: a generic hit costs the victim 1 ×
    /// dificultad, a brutal hit 2 × dificultad.
    /// </summary>
    public int dificultad = 1;

    /// <summary>
    /// Outside 3D battles, Defense picks Layer1.defensa1 to defensaN at random from this count.
    /// </summary>
    public int numAnimsDefensa = 3;
    /// <summary>
    /// Types 1..N play Layer1.ataqueN and deal single damage; any higher type plays
    /// Layer1.ataqueBrutal and deals double. Attack2 requests type N + 1.
    /// </summary>
    public int numAnimsGenericAttacks = 2;
    /// <summary>
    /// Fixed defensa animation number used instead of a random one when battles3D is set.
    /// </summary>
    public int defenseBattles3D=2;

    //TODOS LOS FIELDS ..................................

    public Transform pointAttack;
    /// <summary>
    /// Optional per-type shot origin; an empty array or unset entry falls back to pointAttack.
    /// </summary>
    public Transform[] changePointAttack;
    /// <summary>
    /// The opponent; Start caches its AI component, which DetectCollision both reads and writes.
    /// </summary>
    public GameObject target;
    /// <summary>
    /// Per-type arrays are indexed by typeAttack - 1. The prepare and after particles may be empty
    /// arrays; the others need an entry for every type that can be fired, including the brutal one.
    /// </summary>
    public GameObject[] particlesPrepareAttack;
    public GameObject[] particlesAfterAttack;
    public GameObject[] particlesAttack;
    /// <summary>
    /// Read from the attacker by the victim's DetectCollision, one explosion per hit at the
    /// projectile's position.
    /// </summary>
    public GameObject[] particlesExplodes;
    public GameObject particlesExtraExplodes;
    public GameObject particlesStandWin;

    /// <summary>
    /// ad1 plays attack, impact, victory and defeat clips; ad2 plays shot and defense clips. A new
    /// clip replaces whatever that source was playing.
    /// </summary>
    public AudioSource ad1, ad2;

    public AudioClip audioDerrota, audioVictoria;    
    public AudioClip[] audiosDefensas, audiosAtaques, audiosImpactos, audiosDisparos;

    /// <summary>
    /// Animates a body whose position moves away from home during walks and returns through
    /// ManageBacking or Reinit.
    /// </summary>
    public Animator anim;
    /// <summary>
    /// Lowered only in DetectCollision; reaching 0 or below ends the fight.
    /// </summary>
    public int life = 100;

    /// <summary>
    /// Codes: 0 ready, 1 attack in flight, 2 defending, 3 pausing, 99 AI waiting to defend, 100 AI
    /// attack pending, 101 AI cooldown, plus the three move codes above.
    /// </summary>
    public int state;
    /// <summary>
    /// Gates Atacar, Defense and ManageAI; Reinit clears it.
    /// </summary>
    public bool startFighting;
    /// <summary>
    /// Set on defeat and also on victory in Won, so hits, attacks, defenses and the drift back all
    /// skip that fighter.
    /// </summary>
    public bool isDeath = false;
    /// <summary>
    /// While true, hits do no damage and are not counted; Defense sets it and FinishDefending
    /// clears it.
    /// </summary>
    public bool isDefending = false;
    public bool isWinner = false;
    /// <summary>
    /// Latched by ManageBacking once the body strays too far or behind home; cleared within 2 units
    /// of home or by MoveForward.
    /// </summary>
    public bool isGoingBack = false;
    public bool isMoving = false;

    public bool haveWeapons = false;

    public bool battles3D = false;

    public float[] timeAttack;
    /// <summary>
    /// ShootTimed fires while its counter is below this value, so 2.5 gives 3 shots.
    /// </summary>
    public float[] multipleAttacks;
    /// <summary>
    /// Wait before each shot, including the first; with timeAttack 0.5 and interval 0.2, three
    /// shots fire at 0.7, 0.9 and 1.1 s.
    /// </summary>
    public float[] intervalAttacks;
    /// <summary>
    /// Zero skips ExtraPartsExplode for that type.
    /// </summary>
    public float[] multipleExplosions;

    AI targetAI;    

    Fighter fighter;

    DBCards dbcards;
    Card card;

    int numHits;
    int numAttacks;
    /// <summary>
    /// Type of the current or last attack, 1-based; the victim reads it to choose damage and
    /// explosions.
    /// </summary>
    int typeAttack;
    int typeDefense;

    // FUNCIONES DEL UNITY ..................................................

    void Start()
    {
        // Needs a target carrying AI and a scene object named FighterAI with a Fighter; the card
        // is looked up by this object's name, through LoadBuenosCardByName for the player and
        // LoadMalosCardByName for the AI.
        targetAI = target.GetComponent<AI>();
        fighter = GameObject.Find("FighterAI").GetComponent<Fighter>();
        dbcards = new DBCards();
        if (!isAI)
        {
            card = dbcards.LoadBuenosCardByName(this.name);
        }
        else
        {
            card = dbcards.LoadMalosCardByName(this.name);
        }
        if (haveWeapons)
            this.gameObject.SendMessage("ResetAllWeapons");
    }

    public void Reinit()
    {
        isDeath = false;
        startFighting = false;
        isDefending = false;
        isWinner = false;
        state = 0;
        anim.CrossFade("Layer1.idle", 0.1f);
        // Snaps the body straight onto home rather than waiting for the drift in ManageBacking.
        anim.gameObject.transform.position = this.gameObject.transform.position;
    }


    void Update()
    {
        switch (state)
        {
            case 2:  //MIENTRAS SE ESTA DEFENDIENDO
                if (!isDeath)
                {
                    // Once the defense animation is 91% done, Reset returns to ready after 0.5 s
                    // and FinishDefending clears isDefending 3 s later; both are started again on
                    // each frame the condition holds.
                    if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.91f)
                    {
                        Debug.Log(this.name + "-> RESET ANIMS I ESTADOS");
                        StartCoroutine(Reset());
                        // Started by name so Defense can cancel it through StopCoroutine with the
                        // same string.
                        StartCoroutine("FinishDefending");
                    }

                }
                break;

            case 3:  //CUANDO SE QUEDA EN 0, SIN ACITOS
                if (!isDeath)
                {
                    // The animation end returns to 0 here; NoMove's Reset moves the AI to 101
                    // instead if it fires first.
                    if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99f)
                    {
                        state = 0;
                    }
                }
                break;

            case 101: //0 SOLO PUEDE VOLVER AL 0 DESDE AQUI, CUANDO SE QUEDA EN 0, SIN ACTIOS.
                // A new RestartAttacks starts on each frame spent in 101, so the AI is ready again
                // about 2 s after entering the cooldown.
                StartCoroutine(RestartAttacks());
                break;

            case STATE_MOVING: 
                if (!isDeath)
                {
                    // Each walk step lasts one play of the walk animation; its end clears
                    // isMoving.
                    if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99f)
                    {
                        isMoving = false;
                        state = 0;
                    }
                }
                break;

            case STATE_JUMPING: 
                if (!isDeath)
                {
                    if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99f)
                    {
                        state = 0;
                    }
                }
                break;

            case STATE_CROUCHING: 
                if (!isDeath)
                {
                    if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99f)
                    {
                        state = 0;
                    }
                }
                break;
        }

        // Only a started AI makes decisions; the player side, and the AI before the fight starts,
        // only drift home.
        if (isAI && startFighting)
        {
            ManageAI();
        }
        else
        {
            if (!battles3D)
            {
                ManageBacking();
            }
            else
            {
                // In 3D battles a move, jump or crouch also ends through Reset after 0.5 s if the
                // animation has not finished first.
                if (state == STATE_MOVING || state == STATE_JUMPING || state == STATE_CROUCHING)
                {
                    StartCoroutine(Reset());
                }
                ManageBackingBattles3D();
            }
        }
    }

    #region Acciones

    public void Attack()
    {
        // Input is accepted only in state 0 or 100; Atacar narrows this to 0 for the player and
        // 100 for the AI.
        if (state == 0 || state == 100)
        {
            Atacar(1);
        }
    }

    public void Attack2()
    {
        if (state == 0 || state == 100)
        {
            // With numAnimsGenericAttacks at 2 this requests type 3, the brutal attack.
            Atacar(numAnimsGenericAttacks + 1);
        }
    }

    public void MoveForward()
    {
        // A step is refused once the body is 100 units or more from home.
        float distance = Mathf.Abs(Vector3.Distance(this.gameObject.transform.position, anim.gameObject.transform.position));
        isMoving = true;
        if (distance < 100)
        {
            state = STATE_MOVING;
            isGoingBack = false;
            // Moves the body 4 units along x and also sets its y and z to 0.
            anim.gameObject.transform.position = new Vector3(anim.gameObject.transform.position.x + 4, 0, 0);
            anim.Play("Layer1.walk_front");
        }
    }

    public void MoveBackward()
    {
        float distance = Vector3.Distance(this.gameObject.transform.position, anim.gameObject.transform.position);
        isMoving = true;
        // Backward steps are allowed up to 120 units from home.
        if (distance < 120)
        {
            state = STATE_MOVING;
            anim.gameObject.transform.position = new Vector3(anim.gameObject.transform.position.x - 4, 0, 0);
            anim.Play("Layer1.walk_back");
        }
    }

    public void Jump()
    {
        // A jump cannot restart itself, and Crouch is refused mid-jump; both states make
        // DetectCollision ignore hits until the animation ends.
        if (state != STATE_JUMPING)
        {
            state = STATE_JUMPING;
            anim.CrossFade("Layer1.jump", 0.1f);
                    
        }
    }

    public void Crouch()
    {
        if (state != STATE_JUMPING && state != STATE_CROUCHING)
        {
            state = STATE_CROUCHING;
            anim.CrossFade("Layer1.crouch", 0.1f);
        }
    }



    void Atacar(int typeAttack)
    {
        if (startFighting)
        {
            bool disparo = false;
            if (!isAI)
            {
                if (state == 0)
                {
                    disparo = true;
                }
            }
            else
            {
                if (state == 100)
                {
                    disparo = true;
                }
            }
            if (!isDeath && disparo)
            {
                bool cogerBola = true;

                // Types 1 and 2 are replaced by a random generic attack in
                // 1..numAnimsGenericAttacks, which also picks the prepare particles and the attack
                // sound.
                if (typeAttack < 3)
                {
                    // Int bounds exclude the upper one, hence the + 1.
                    this.typeAttack = UnityEngine.Random.Range(1, numAnimsGenericAttacks + 1);
                }
                else
                {
                    this.typeAttack = typeAttack;
                }

                //MOSTRAMOS PARTICULAS DE PREPARAR ATAQUE NUESTRO ..........................................
                
                if (particlesPrepareAttack.Length>0 && particlesPrepareAttack[this.typeAttack - 1] != null)
                {
                    // Parented to the body so the prepare effect follows it.
                    GameObject particle = (GameObject)Instantiate(particlesPrepareAttack[this.typeAttack - 1], anim.gameObject.transform.position, Quaternion.LookRotation(anim.gameObject.transform.forward));
                    particle.transform.parent = anim.gameObject.transform;
                }

                Debug.Log(this.name + "->  PUES VA A DISPARAR, NO? " + cogerBola);
                if (cogerBola)
                {
                    isDefending = false;
                    // State 1 is what the opponent's ManageAI reacts to; a hit landing on either
                    // fighter clears it.
                    state = 1;

                    // damos la animación correspondiente de ataque ...........
                    if (this.typeAttack <= numAnimsGenericAttacks)
                    { 
                        anim.CrossFade("Layer1.ataque" + this.typeAttack, 0.1f);
                    }
                    else
                    {
                        anim.CrossFade("Layer1.ataqueBrutal", 0.1f);
                    }
                    
                    // y reproducimos el sonido correspondiente de ataque ..................   
                    PlayAudio(1, audiosAtaques[this.typeAttack - 1]);

                    // mostramos la particula de ataque ......................
                    StartCoroutine(ShootTimed());
                }
                else
                {
                    Debug.Log(this.name + "-> TE HAS QUEDADO SIN ACTIOS!!!!!");
                }
            }
        }
    }

    public void Defense()
    {
        if (startFighting)
        {
            Debug.Log(this.name + "-> ESTA DEFENDIENDOSE");
            ResetWeapons();
            if (!isDeath)
            {
                // Cancels a pending FinishDefending so a repeated defense keeps isDefending for
                // its full window.
                StopCoroutine("FinishDefending");
                isDefending = true;
                state = 2;
                if (!battles3D)
                {
                    // Picks defensa1..defensaN; the int upper bound is excluded.
                    typeDefense = UnityEngine.Random.Range(1, numAnimsDefensa + 1);
                }
                else
                {
                    typeDefense = defenseBattles3D;
                }
                Debug.Log("Defense: " + typeDefense);
                anim.CrossFade("Layer1.defensa" + typeDefense, 0.1f);
            }
        }
    }

    public void Won()
    {
        // isDeath on the winner too stops further hits, attacks and drift once the fight is
        // decided.
        isDeath = true;
        isWinner = true;
        PlayAudio(1, audioVictoria);
        anim.Play("Layer1.win");
        if (particlesStandWin != null)
        {
            GameObject particle = (GameObject)Instantiate(particlesStandWin, anim.gameObject.transform.position, Quaternion.LookRotation(anim.gameObject.transform.forward));
            particle.transform.parent = anim.gameObject.transform;
        }
    }

    void ResetWeapons()
    {
        if (haveWeapons)
        {
            // Runs ResetAllWeapons on components of this object, only for fighters flagged
            // haveWeapons.
            this.SendMessage("ResetAllWeapons");
        }
    }


    #endregion

    void Shoot()
    {
        //una particula extra en el pie del personaje .............
        if (particlesAfterAttack.Length>0 && particlesAfterAttack[typeAttack - 1] != null)
        {
            // Spawned particles and projectiles are parented to this fighter, and the local
            // rotation set afterwards replaces the LookRotation given at spawn.
            GameObject particle = (GameObject)Instantiate(particlesAfterAttack[typeAttack - 1], pointAttack.position, Quaternion.LookRotation(target.transform.forward));
            particle.transform.parent = this.gameObject.transform;
            particle.transform.localEulerAngles = new Vector3(0, 90, 0);
        }

        // damos el sonido de disparo ................................
        PlayAudio(2, audiosDisparos[typeAttack - 1]);

        // y ahora el disparo en si, desde la mano .................................
        Vector3 shootPoint = pointAttack.position;
        if (changePointAttack.Length>0 && changePointAttack[typeAttack - 1])
            shootPoint = changePointAttack[typeAttack - 1].position;

        GameObject obj = (GameObject)Instantiate(particlesAttack[typeAttack - 1], shootPoint, Quaternion.LookRotation(target.transform.forward));
        obj.transform.parent = this.gameObject.transform;
        obj.transform.localEulerAngles = new Vector3(0, 180, 0);
        // DetectCollision skips colliders on objects with this name, so a fighter ignores its own
        // projectiles.
        obj.name = "Projectile" + this.name;
    }

    void NoMove()
    {
        // The AI pauses here when it neither attacks nor defends; the animation end returns it to
        // 0, or Reset to 101 after 0.5 s, whichever comes first.
        state = 3;
        StartCoroutine(Reset());
    }


    public void DetectCollision(Collider col)
    {

        // Hits are ignored while dead, from own projectiles, or while jumping or crouching, which
        // act as a dodge.
        if (!isDeath && col.gameObject.name != "Projectile" + this.name && state != STATE_JUMPING && state != STATE_CROUCHING)
        {
            // A hit interrupts this fighter's own attack: the player is ready at once, the AI goes
            // into cooldown.
            if (state == 1)
            {
                if (!isAI)
                {
                    state = 0;
                }
                else
                {
                    state = 101;
                }
            }

            // The attacker's attack is over as well, with the same player and AI split.
            if (targetAI.isAI)
            {
                targetAI.state = 101;
            }
            else
            {
                targetAI.state = 0;
            }

            // Damage and counters apply only when not defending; sounds, explosions and removing
            // the projectile happen either way.
            if (!isDefending)
            {
                targetAI.numAttacks++;
                numHits++;
                int multiple = 1;
                if (targetAI.isAI)
                {
                    multiple = targetAI.dificultad;
                }

                // The attacker's type is measured against this fighter's numAnimsGenericAttacks.
                // Example: an AI attacker with dificultad 3 landing a brutal hit takes life from
                // 100 to 94 and reports 6 to Fighter.
                if (targetAI.typeAttack <= numAnimsGenericAttacks)
                {
                    life -= 1 * multiple;
                    fighter.AdjustActios(this.name, (1 * multiple));
                }
                else
                {
                    life -= 2 * multiple;
                    fighter.AdjustActios(this.name, (2 * multiple));
                }

                // animacion de tastara del personaje y reproduccion del sonido de los diferentes tipos de lastadas
                anim.CrossFade("Layer1.hit", 0.1f);
            }

            // SONIDOS Y PARTICULAS DE IMPACTO Y EXPLICIÓN
            PlayAudio(2, audiosDefensas[UnityEngine.Random.Range(0, audiosDefensas.Length)]);
            PlayAudio(1, audiosImpactos[UnityEngine.Random.Range(0, audiosImpactos.Length)]);

            // VERIFICAMOS QUE NO SE QUEDE SIN ACTIOS .................................
            if (life <= 0)
            {
                // The opponent's Won runs through SendMessage before this side plays its defeat.
                target.SendMessage("Won");
                PlayAudio(1, audioDerrota);
                isDeath = true;
                anim.Play("Layer1.lost"); //segunda animacion
            }


            //mostramos la explosion inicial de la particula .....................
            Debug.Log(this.name + " TIPO ATAQUE: " + targetAI.typeAttack);
            // The explosion comes from the attacker's arrays, placed at the projectile and
            // parented to this fighter.
            GameObject obj = (GameObject)Instantiate(targetAI.particlesExplodes[targetAI.typeAttack - 1], col.gameObject.transform.position, Quaternion.LookRotation(this.gameObject.transform.forward));
            obj.transform.parent = this.gameObject.transform;

            // si tiene mas de una explosion extra ....................... las mostramos a posteriori
            if (targetAI.multipleExplosions[targetAI.typeAttack - 1] > 0)
            {
                // Extra explosions start after a random 0 to 0.6 s delay.
                float rdn = UnityEngine.Random.Range(0.0f, 0.6f);
                StartCoroutine(ExtraPartsExplode(rdn, targetAI.typeAttack - 1, col.gameObject.transform.position));
            }

            fighter.FadeAttack();
            // The projectile is consumed by the hit, so it cannot strike twice.
            Destroy(col.gameObject);
        }
    }

    void ManageAI()
    {
        if (targetAI.state == 1)
        {
            // While the opponent attacks, the AI rolls again on each frame it is ready or at 100
            // and above: 0–24 counterattack, 25–74 defend, 75–99 pause. A roll of 60 defends.
            if (state == 0 || state >= 100)
            {
                int rdn = UnityEngine.Random.Range(0, 100);
                if (rdn < 25)
                {
                    //ATACA
                    state = 100;
                    // State 100 is set first because Atacar only lets the AI fire from 100; Attack
                    // and Attack2 are then an even pick.
                    int rdn2 = UnityEngine.Random.Range(0, 100);

                    if (rdn2 < 50 )
                    {
                        Attack();
                    }
                    else if(rdn2 >= 50 && rdn2 < 100)
                    {
                        Attack2();
                    }
                }
                else if (rdn >= 25 && rdn < 75)
                {
                    //DEFIENDE
                    state = 99;
                    int rdnTimed = UnityEngine.Random.Range(0, 100);
                    // Defends now and defends again after 1.00 to 1.99 s only if the state is
                    // still 99.
                    float randTimed = 1.0f + rdnTimed / 100f;

                    Defense();
                    StartCoroutine("DefenseTimed", randTimed);
                }
                else
                {
                    //NO HACE NADA
                    NoMove();
                }
            }
        }
        else if (targetAI.state == 0 || targetAI.state == STATE_MOVING)
        {
            if (state == 0)
            {
                // Against an idle or walking opponent, a ready AI commits to an attack in 3.00 to
                // 4.99 s; rdn 150 gives 4.5 s.
                int rdn = UnityEngine.Random.Range(0, 200);
                float randTimed = 3.0f + rdn / 100f;
                int rdn2 = UnityEngine.Random.Range(0, 100);
                state = 100;
                Debug.Log("QUE ESTA DISPARANDO PORQUE EL JUGADOR NO ESTA HACIENDO NADA: " + rdn2);
                // Below 50 gives type 1; 50–64 and 65–99 give types 2 and 3, which both end in
                // Attack2, so the split is even.
                if (rdn2 < 50)
                {
                    StartCoroutine(AttackTimed(randTimed, 1));
                }
                else if (rdn2 >= 50 && rdn2 < 65)
                {
                    StartCoroutine(AttackTimed(randTimed, 2));
                }
                else 
                {
                    StartCoroutine(AttackTimed(randTimed, 3));
                }
            }
        }
        ManageBacking();
    }


    void ManageBacking()
    {
        if (!isDeath)
        {
            // The drift back starts once the body is past maxdistance or behind home on x, and
            // lasts until it is within 2 units.
            float distance = Vector3.Distance(this.gameObject.transform.position, anim.gameObject.transform.position);
            int maxdistance = 150;
            if (Application.loadedLevelName == "Battles")
            {
                maxdistance = 100; // 150 es mucho margen para los battles con 5 cartas
            }

            if (distance > maxdistance)
            {
                isGoingBack = true;
            }
            else if (distance <= 2.0f)
            {
                isGoingBack = false;
            }

            if (anim.gameObject.transform.position.x < this.gameObject.transform.position.x)
            {
                isGoingBack = true;
            }

            // Each frame covers 5% of the remaining gap, so from 120 units away the first frame
            // moves the body 6 units.
            if (isGoingBack)
                anim.gameObject.transform.position = Vector3.Lerp(anim.gameObject.transform.position, this.gameObject.transform.position, 0.05f);
        }
    }


    /// <summary>
    /// Same drift as ManageBacking, with the limit fixed at 150 in every scene.
    /// </summary>
    void ManageBackingBattles3D()
    {
        if (!isDeath)
        {
            float distance = Vector3.Distance(this.gameObject.transform.position, anim.gameObject.transform.position);
            int maxdistance = 150;

            if (distance > maxdistance)
            {
                isGoingBack = true;
            }
            else if (distance <= 2.0f)
            {
                isGoingBack = false;
            }

            if (anim.gameObject.transform.position.x < this.gameObject.transform.position.x)
            {
                isGoingBack = true;
            }

            if (isGoingBack)
                anim.gameObject.transform.position = Vector3.Lerp(anim.gameObject.transform.position, this.gameObject.transform.position, 0.05f);
        }
    }




    void PlayAudio(int channel, AudioClip clip)
    {
        // Null clips and channels other than 1 and 2 are ignored.
        if (clip)
        {
            if (channel == 1)
            {
                ad1.clip = clip;
                ad1.Play();
            }
            else if (channel == 2)
            {
                ad2.clip = clip;
                ad2.Play();
            }
        }
    }

    #region Coroutines

    IEnumerator ShootTimed()
    {
        yield return new WaitForSeconds(timeAttack[typeAttack - 1]);
        int i = 0;
        // A multipleAttacks of 0 fires no shots at all.
        while (i < multipleAttacks[typeAttack - 1])
        {
            yield return new WaitForSeconds(intervalAttacks[typeAttack - 1]);
            Shoot();
            ++i;
        }
    }


    IEnumerator ExtraPartsExplode(float time, int _typeAttack, Vector3 projectilFinalPosition)
    {
        yield return new WaitForSeconds(time);
        int i = 0;
        // Spawns the attacker's extra explosion prefab multipleExplosions[type] times, rounded up
        // when fractional, all in one frame.
        while (i < targetAI.multipleExplosions[_typeAttack])
        {
            // Int bounds make each offset a whole number from -50 to 49 per axis.
            float xRan = UnityEngine.Random.Range(-50, 50);
            float yRan = UnityEngine.Random.Range(-50, 50);
            float zRan = UnityEngine.Random.Range(-50, 50);

            GameObject obj = (GameObject)Instantiate(targetAI.particlesExtraExplodes, projectilFinalPosition + new Vector3(xRan, yRan, zRan), Quaternion.identity);
            obj.transform.parent = this.gameObject.transform;
            ++i;
        }
    }




    IEnumerator Reset()
    {
        yield return new WaitForSeconds(0.5f);
        // After 0.5 s this ends defending or pausing and any move, jump or crouch; a state changed
        // meanwhile to anything else is left alone.
        if (state == 2 || state == 3)
        {
            if (!isAI)
            {
                state = 0;
            }
            else
            {
                state = 101;
            }
        }
        if (state == STATE_MOVING || state == STATE_JUMPING || state == STATE_CROUCHING)
        {
            state = 0;
        }
    }


    IEnumerator RestartAttacks()
    {
        yield return new WaitForSeconds(2.0f);
        // Ends the AI cooldown only if nothing else has changed the state in those 2 s.
        if (state == 101)
        {
            state = 0;
        }
    }

    IEnumerator FinishDefending()
    {
        // Clears isDefending 3 s after starting unless Defense cancels it first.
        yield return new WaitForSeconds(3.0f);
        isDefending = false;
    }

    IEnumerator DefenseTimed(float time)
    {
        yield return new WaitForSeconds(time);
        // Defense sets state 2, so this second call runs only if the state is back at 99.
        if (state == 99)
        {
            Defense();
        }
    }

    IEnumerator AttackTimed(float time, int type)
    {
        yield return new WaitForSeconds(time);
        // Fires the scheduled attack only if nothing has changed the state since ManageAI set 100.
        if (state == 100)
        {
            Debug.Log("**************************** BICHO ATACA-> " + type);
            if (type == 1)
            {
                Attack();
            }
            else if (type == 2)  // de momento solo ataqueso 1 y 2
            { 
                Attack2();
            }
            else if (type == 3)  // de momento solo ataqueso 1 y 2
            { 
                Attack2();
            }
        }
    }

    #endregion


    #region Get/Set

    /// <summary>
    /// Hits this fighter landed, counted by the victim's DetectCollision.
    /// </summary>
    public int getNumAttacks()
    {
        return numAttacks;
    }
    /// <summary>
    /// Hits this fighter took while not defending.
    /// </summary>
    public int getHits()
    {
        return numHits;
    }

    #endregion

}
