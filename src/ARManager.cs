/*
 * Runs the battle scene's screens as a small state machine. Callers such as CartaTableroDetectada,
 * StartFight or FinishBattle only write state. Update, on the next frame where state differs from
 * lastState, hides every screen and shows the one for the new state. The finish case loads the
 * next scene and sets finished, after which no state change is handled. Attack, Attack2 and
 * Defense forward presses to the Fighter that Start finds by name, so that object must exist when
 * Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ARManager : MonoBehaviour
{
    public const int STATE_WAITCARTATABLERO = 0;
    public const int STATE_WAITCARTAPLAYER = 1;
    public const int STATE_PREWARM = 2;
    public const int STATE_FIGHTING = 3;
    public const int STATE_FINISH = 4;

    public CounterPopup Popup;
    public int state;
    public GameObject tableroObject;
    public Text TextRounds;

    public bool battles3D;
    public bool showGame;

    public GameObject scenarioScreen;
    public GameObject cardDetectedScreen;
    public GameObject cardDetectionScreen;
    public GameObject battleAccesScreen;
    public GameObject ingameScreen;

    private Fighter fighter;
    /// <summary>
    /// Starts at -1, which no state uses, so the first Update always handles the starting state,
    /// for example showing scenarioScreen for state 0.
    /// </summary>
    public int lastState = -1;
    public string tableroCardSelected = string.Empty;
    private bool playerWinner;
    private bool finished;

    // Use this for initialization
    void Start()
    {
        fighter = GameObject.Find("FighterAI").GetComponent<Fighter>();
        // 3D battles skip both card detection steps and open on the battle access screen.
        if (battles3D)
            state = STATE_PREWARM;
    }

    // Update is called once per frame
    void Update()
    {
        // Only a change is handled, so setting state to its current value, such as NextRound while
        // already in prewarm, re-runs no case.
        if (!finished)
            if (state != lastState)
            {
                switch (state)
                {
                    case STATE_WAITCARTATABLERO:
                        {
                            Popup.Figthing = false;
                            NightDayController.Play = false;
                            ResetScreens();
                            scenarioScreen.SetActive(true);
                            break;
                        }
                    case STATE_WAITCARTAPLAYER:
                        {
                            ResetScreens();
                            cardDetectionScreen.SetActive(true);
                            break;
                        }
                    case STATE_PREWARM:
                        {
                            ResetScreens();
                            battleAccesScreen.SetActive(true);
                            break;
                        }
                    case STATE_FIGHTING:
                        {
                            if (Popup) Popup.Figthing = true;
                            ResetScreens();
                            ingameScreen.SetActive(true);
                            break;
                        }
                    case STATE_FINISH:
                        {
                            //Finalizado
                            if (playerWinner)
                            {
                                // A win goes to World when MapPosition + 1 equals 17 or showGame
                                // is set, otherwise to YouWin; a loss goes to YouLose unless
                                // showGame is set.
                                if (Character.Selected.MapPosition + 1 == 17 || showGame)
                                    Application.LoadLevel("World");
                                else
                                    Application.LoadLevel("YouWin");
                            }
                            else
                            {
                                if (!showGame)
                                    Application.LoadLevel("YouLose");
                                else Application.LoadLevel("World");
                            }
                            finished = true;
                            break;
                        }
                    default:
                        {
                            ResetScreens();
                            break;
                        }
                }
                // Recorded after the case runs, so each change is acted on once.
                lastState = state;
            }

        // Checked outside the finished test, so Escape still returns to Menu after the finish
        // scene load has been requested.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Music.VolumeUp();
            Application.LoadLevel("Menu");
        }
    }

    void ResetScreens()
    {
        // In 3D battles the day and night cycle is left running across screen changes; in AR
        // battles it stops, but for the fight screen, where StartFight has started it.
        if (!battles3D && state != STATE_FIGHTING)
            NightDayController.Play = false;
        if (ingameScreen)
            ingameScreen.SetActive(false);
        if (scenarioScreen)
            scenarioScreen.SetActive(false);
        if (cardDetectedScreen)
            cardDetectedScreen.SetActive(false);
        if (cardDetectionScreen)
            cardDetectionScreen.SetActive(false);
        if (battleAccesScreen)
            battleAccesScreen.SetActive(false);
    }
    /// <summary>
    /// Goes back to waiting for a board card but leaves finished and lastState alone, so after a
    /// finish no screen changes.
    /// </summary>
    public void Reset()
    {
        state = STATE_WAITCARTATABLERO;
        tableroCardSelected = string.Empty;
        playerWinner = false;
    }

    public void CartaTableroDetectada(string cartatablero, GameObject tablero)
    {
        tableroCardSelected = cartatablero;
        tableroObject = tablero;
        Debug.Log("******* LA CARTA TABLERO DETECTADA ES: " + tableroCardSelected);

        state = STATE_WAITCARTAPLAYER;
    }

    /// <summary>
    /// Both card sides lead to the same prewarm state; which side was seen is not stored.
    /// </summary>
    public void DetectadaCartaBuenos()
    {
        state = STATE_PREWARM;
    }

    public void DetectadaCartaMalos()
    {
        state = STATE_PREWARM;
    }

    public void NextRound(int round)
    {
        // With ROUND translated as Round and round 2 this reads ROUND 2; an untranslated key gives
        // the same, since GetText returns the key itself.
        TextRounds.text = LanguageManager.GetText("ROUND").ToUpper() + " " + round;
        state = STATE_PREWARM;
    }

    /// <summary>
    /// Replaces the inspector value of showGame, which the finish case then reads to choose the
    /// scene.
    /// </summary>
    public void FinishBattle(bool isWinner, bool showGame)
    {
        this.showGame = showGame;
        playerWinner = isWinner;
        state = STATE_FINISH;
    }

    public void StartFight()
    {
        NightDayController.Play = true;
        state = STATE_FIGHTING;
        // The fighter starts at once, while the fight screen appears only on the next Update.
        fighter.ControllerStartFight();
    }

    public void Attack()
    {
        Debug.Log("Pulso Ataque");
        fighter.ControllerAttack();
    }

    public void Attack2()
    {
        Debug.Log("Pulso Ataque2");
        fighter.ControllerAttack2();
    }

    public void Defense()
    {
        fighter.ControllerDefense();
    }
}
