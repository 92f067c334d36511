/*
 * Handles scene navigation from a button or the Escape key. LevelToLoad first logs an analytics
 * event for five known destinations. It then walks an ordered chain of PPref flags and the current
 * scene name to choose the real target, which can differ from LevelDestination. Load sets the
 * music volume and picks how the scene is loaded. In the Escape path, Update plays a back sound
 * and waits 0.2 s before running LevelToLoad.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoTo : MonoBehaviour
{
    /// <summary>
    /// Serializable so the nested flags show and save in the inspector as a group.
    /// </summary>
    [Serializable]
    public class Checkers
    {
        public bool YouWinNextBattle;
        public bool YouLosePlayAgain;
        public bool DemoBattle;
    }
    public bool AvoidLoadingScene;
    public bool BackButton;
    public string LevelDestination;
    public bool PlayEffect;
    public Checkers Check;

    /// <summary>
    /// Set only by a matched case and cleared right after logging, so an unmatched destination logs
    /// nothing.
    /// </summary>
    private bool _accesed;
    public void LevelToLoad()
    {

        string logString = string.Empty;

        switch (LevelDestination)
        {
            case "MinigameCharacterSelection":
                logString = "Acces to: Train Character";
                _accesed = true;
                break;
            case "ScanCard":
                logString = "Acces to: Discover Characters in 3D";
                _accesed = true;
                break;
            case "PrireraTeam":
                logString = "Acces to: Prirera Team";
                _accesed = true;
                break;
            case "VillainsTeam":
                logString = "Acces to: Villains Team";
                _accesed = true;
                break;
            case "Puzzle":
                logString = "Acces to: Puzzle";
                _accesed = true;
                break;

        }
        
            
        if (_accesed)
        {
            FlurryAndroid.logEvent(logString);
            _accesed = false;
        }


	    #region MINIGAME_REGION


	    // Checked before everything else and returns early: when the minigame was entered from the
	    // map, leaving it always goes back to World.
	    if (PPref.Minigame_ComingFormMap && Application.loadedLevelName == "Minigame")
	    {
	        Load("World");
	        return;
	    }

	    #endregion

	    #region TUTORIAL_REGION

	    // The first visit goes to CardSelector. Later visits show the tutorial once, provided the
	    // player came with a card or not explicitly without one. Otherwise they go to World.
	    if (LevelDestination == "FirstTimeWorld")
	    {
	        if (PPref.ToWorldFirstTime == false)
	        {
	            PPref.ToWorldFirstTime = true;
	            Load("CardSelector");
	        }
	        else
	        {
	            if ((PPref.ComingWorldWithCard ||
	                PPref.ComingWorldWithNoCard == false) && PPref.Tutorial_FirstTime == false)
	            {
	                PPref.Tutorial_FirstTime = true;

	                // Calls LoadLevel directly rather than Load, so there is no volume change and
	                // no effect delay on this path.
	                LoadLevel.Load("Tutorial");
	            }
	            else
	            {
	                Load("World");
	            }
	        }
	    }
	    else if (PPref.Tutorial_FirstTime == false && LevelDestination == "Battles" &&
	             (Application.loadedLevelName != "Tutorial") && PPref.Batallas3D == false)
	    {
	        // The flag is set before loading, so the tutorial intercepts Battles only once and
	        // only for the 2D battle mode.
	        PPref.Tutorial_FirstTime = true;
	        Music.VolumeDown();
	        Load("Tutorial");
	    }
	    else if (PPref.Tutorial_ComingFormMap && Application.loadedLevelName == "Tutorial")
	    {
	        PPref.Tutorial_ComingFormMap = false;


	        // Changing LevelDestination makes Load pick VolumeUp. The new value also stays on the
	        // component for later calls.
	        LevelDestination = "Tutorial";
	        Load("World");
	    }
	    else if (PPref.ScanCardFromWorld && Application.loadedLevelName == "ScanCard")
	    {
	        PPref.ScanCardFromWorld = false;
	        Load("World");
	    }

	    #endregion

	    else if (Check.YouWinNextBattle && PPref.Batallas3D)
	    {
	        // Both win and lose checks load Battles3d only when 3D battles are active; otherwise
	        // the else branch loads LevelDestination.
	        Load("Battles3d");
	    }
	    else if (Check.YouLosePlayAgain && PPref.Batallas3D)
	    {
	        Load("Battles3d");
	    }
	    else
	    {
	        Load(LevelDestination);
	    }
	}

    void Update()
    {

        if (BackButton == false)
        {
            return;
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            AudioSource.PlayClipAtPoint((AudioClip) Resources.Load("Sounds/BackButtonSound"), Camera.main.transform.position);
             
            StartCoroutine(LoadAfterSound());
        }
    }

    //Si el minijuego viene del mundo y accedemos otra batalla ahora debemos volver al mundo.
    public void Exception_WorldMinigame()
    {
        PPref.Minigame_ComingFormMap = true;
    }

    void Load(string scene)
    {
        // The volume follows LevelDestination, not the scene actually loaded. For example, a
        // Battles button redirected to the tutorial still lowers the music.
        if (LevelDestination == "Battles" || LevelDestination == "Battles3d")
        {
            Music.VolumeDown();
        }
        else
        {
            Music.VolumeUp();
        }

        if (PlayEffect == false)
        {
            if (AvoidLoadingScene == false)
            {
                LoadLevel.Load(scene);
            }
            else
            {
                Application.LoadLevel(scene);
            }
        }
        else
        {
            // With PlayEffect set, the load is delayed so the button effect can play first.
            StartCoroutine(AfterEffect(scene));
        }
    }

    IEnumerator LoadAfterSound()
    {
        yield return new WaitForSeconds(.2f);
        LevelToLoad();
    }

    IEnumerator AfterEffect(string destination)
    {

        // Needs a ButtonPressedEffect on the same object. The wait is its EffecTime minus 0.1 s,
        // so the load starts just before the effect ends.
        yield return new WaitForSeconds(GetComponent<ButtonPressedEffect>().EffecTime - 0.1f);

        if (AvoidLoadingScene == false)
        {
            LoadLevel.Load(destination);
        }
        else
        {
            Application.LoadLevel(destination);
        }
    }
}
