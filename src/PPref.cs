/*
 * Exposes game state as static properties over named PlayerPrefs keys, so each read or write goes
 * straight to Unity's persistent preferences and lasts between sessions. Integers and strings use
 * PlayerPrefs directly, while booleans go through PlayerPrefsX. Rank and PreviousRank are never
 * stored. Each read works them out from WonBattles and from CharactersUnlocked, which asks
 * Character about six fixed ids. GetRankName then turns a rank number into localized text through
 * LanguageManager.
 */
using UnityEngine;

public static class PPref 
{
    #region LOCALIZATIONS
    public static bool OneCardScanned 
    {
        // Booleans go through PlayerPrefsX because PlayerPrefs itself stores only ints, floats and
        // strings. The key literal is repeated in the getter and setter, so both must change
        // together.
        get { return PlayerPrefsX.GetBool("OneCardScanned"); }
        set { PlayerPrefsX.SetBool("OneCardScanned", value); }
    }

    public static int ScannedCardCount
    {
        // An unset key reads as 0, so on a fresh install the count starts at zero.
        get { return PlayerPrefs.GetInt("ScannedCardCount"); }
        set { PlayerPrefs.SetInt("ScannedCardCount", value); }
    }

    public static string Localation
    {
        // The key text is the saved name, so renaming the key, even to fix its spelling, would
        // leave values already saved on a device unreachable.
        get {return PlayerPrefs.GetString("Localation");}
        set {PlayerPrefs.SetString("Localation", value);}
    }

    public static string Language
    {
        get {return PlayerPrefs.GetString("Language");}
        set {PlayerPrefs.SetString("Language", value);}
    }

    public static bool MobileVersion
    {
		get { return PlayerPrefsX.GetBool("MobileVersion"); }
		set { PlayerPrefsX.SetBool("MobileVersion", value); }
	}
	
    
    public static bool LanguageSelected
    {
        get { return PlayerPrefsX.GetBool("LanguageSelected"); }
        set { PlayerPrefsX.SetBool("LanguageSelected", value);  }
    }


    public static bool Batallas3D
    {
        get { return PlayerPrefsX.GetBool("Batallas3D"); }
        set { PlayerPrefsX.SetBool("Batallas3D", value); }
    }

    public static bool LanguageCanChange
    {
        get { return PlayerPrefsX.GetBool("LanguageCanChange"); }
        set { PlayerPrefsX.SetBool("LanguageCanChange", value); }
    }


    public static bool Minigame_ComingFormMap
    {
        // Same caution as Localation: the key must keep its exact spelling.
        get { return PlayerPrefsX.GetBool("Minigame_ComingFormMap"); }
        set { PlayerPrefsX.SetBool("Minigame_ComingFormMap", value); }
    }

    public static bool BrindisUsed
    {
        get { return PlayerPrefsX.GetBool("BrindisUsed"); }
        set { PlayerPrefsX.SetBool("BrindisUsed", value); }
    }

    public static bool BrindisFromScanCharacterScene
    {
        get { return PlayerPrefsX.GetBool("BrindisFromScanCharacterScene"); }
        set { PlayerPrefsX.SetBool("BrindisFromScanCharacterScene", value); }
    }

    public static string BrindisCharacter
    {
        get { return PlayerPrefs.GetString("BrindisCharacter"); }
        set { PlayerPrefs.SetString("BrindisCharacter", value); }
    }

    public static bool ScanCardFromWorld
    {
        get { return PlayerPrefsX.GetBool("ScanCardFromWorld"); }
        set { PlayerPrefsX.SetBool("ScanCardFromWorld", value); }
    }

    public static bool MapArrow
    {
        get { return PlayerPrefsX.GetBool("MapArrow"); }
        set { PlayerPrefsX.SetBool("MapArrow", value); }
    }

    public static bool GameBeated
    {
        get { return PlayerPrefsX.GetBool("GameBeated"); }
        set { PlayerPrefsX.SetBool("GameBeated", value); }
    }
    
    public static bool Video_FirstTime
    {
        get { return PlayerPrefsX.GetBool("Video_FirstTime");  }
        set { PlayerPrefsX.SetBool("Video_FirstTime", value); }
    }

    public static bool Tutorial_ComingFormMap
    {
        get { return PlayerPrefsX.GetBool("Tutorial_ComingFormMap"); }
        set { PlayerPrefsX.SetBool("Tutorial_ComingFormMap", value); }
    }

    public static bool Tutorial_FirstTime
    {
        get { return PlayerPrefsX.GetBool("Tutorial_FirstTime"); }
        set { PlayerPrefsX.SetBool("Tutorial_FirstTime", value); }
    }

    public static int WonBattles
    {
        // Feeds both Rank and PreviousRank, so changing it can change the reported rank.
        get { return PlayerPrefs.GetInt("WonBattles"); }
        set { PlayerPrefs.SetInt("WonBattles", value); }
    }

    public static int MinigameCharacterSelected
    {
        get { return PlayerPrefs.GetInt("MinigameCharacterSelected"); }
        set { PlayerPrefs.SetInt("MinigameCharacterSelected", value); }
    }

    public static int StarsWon
    {
        get { return PlayerPrefs.GetInt("StarsWon"); }
        set { PlayerPrefs.SetInt("StarsWon", value); }
    }

    public static bool ShowMeTheGame
    {
        get { return PlayerPrefsX.GetBool("ShowMeTheGame"); }
        set { PlayerPrefsX.SetBool("ShowMeTheGame", value); }
    }

    public static int PreviousRank
    {
        // Uses the same tiers as Rank, but every win threshold is one higher (49, 73 and 97
        // against 48, 72 and 96). So it equals the rank held one win earlier with the same
        // characters unlocked. Example with six characters: at 72 wins Rank is 2 while
        // PreviousRank is still 1, which shows the last win crossed a threshold.
        get 
        {
            int rank = 0;
            if( CharactersUnlocked() < 3 ) return rank;
            if( WonBattles < 49 ) return rank;
            rank = 1;
            if( CharactersUnlocked() < 6 ) return rank;
            if( WonBattles < 73 ) return rank;
            rank = 2;
            if (WonBattles >= 97) rank = 3;
            return rank;
        }
    }

    public static int Rank
    {
        get
        {
            // Each tier needs both conditions: fewer than three unlocked characters keeps rank 0
            // at any win count, and fewer than six caps it at 1. Trace: four characters and 80
            // wins pass the first two checks, set rank 1, then stop at the six-character check.
            // Rank 3 needs nothing beyond six characters except 96 wins.
            int rank = 0;
            if (CharactersUnlocked() < 3) return rank;
            if (WonBattles < 48) return rank;
            rank = 1;
            if (CharactersUnlocked() < 6) return rank;
            if (WonBattles < 72) return rank;
            rank = 2;
            if (WonBattles >= 96) rank = 3;
            return rank;
        }
    }


    public static int Score
    {
        // This key is the lowercase "score", unlike the keys elsewhere that match their property
        // names.
        get { return PlayerPrefs.GetInt("score"); }
        set { PlayerPrefs.SetInt("score", value); }
    }


    public static bool ComingFromBottleScan
    {
        get { return PlayerPrefsX.GetBool("ComingFromBottleScan"); }
        set { PlayerPrefsX.SetBool("ComingFromBottleScan", value); }
    }

    public static bool ComingWorldWithNoCard
    {
        get { return PlayerPrefsX.GetBool("ComingWorldWithNoCard"); }
        set { PlayerPrefsX.SetBool("ComingWorldWithNoCard", value); }
    }

    public static bool ComingWorldWithCard
    {
        get { return PlayerPrefsX.GetBool("ComingWorldWithCard"); }
        set { PlayerPrefsX.SetBool("ComingWorldWithCard", value); }
    }

    public static bool ToWorldFirstTime
    {
        get { return PlayerPrefsX.GetBool("ToWorldFirstTime"); }
        set { PlayerPrefsX.SetBool("ToWorldFirstTime", value); }
    }


    public static string GetRankName(int rank)
    {
        // Any value outside 0 to 2, negatives included, falls through to the Master text, so rank
        // 3 and bad input look the same.
        switch (rank)
        {
            case 0: return LanguageManager.GetText("Begginer");
            case 1: return LanguageManager.GetText("Junior");
            case 2: return LanguageManager.GetText("Professional");
            default: return LanguageManager.GetText("Master");
        }
    }


    public static int CharactersUnlocked()
    {
        // Counts from 0 to 6 how many of the six fixed character ids Character reports as
        // unlocked. Rank and PreviousRank compare this count against 3 and 6.
        int count = 0;
        if (Character.IsThisCharacterUnlocked("ac")) count++;
        if (Character.IsThisCharacterUnlocked("ac2"))count++;
        if (Character.IsThisCharacterUnlocked("ti"))count++;
        if (Character.IsThisCharacterUnlocked("ti2"))count++;
        if (Character.IsThisCharacterUnlocked("mel"))count++;
        if (Character.IsThisCharacterUnlocked("mel2"))count++;
        return count;
    }

    /// <summary>
    /// Entries line up by position with Localations (Slovak with Slovakia, and so on). Their values
    /// are the implicit 0 to 4, so reordering the entries changes their numbers.
    /// </summary>
    [System.Serializable]
    public enum Languages
    {
        Slovak,
        Italian,
        Czech,
        Rumanian,
        Hungarian
    }

	[System.Serializable]
	public enum Localations
	{
		Slovakia,
		Italy,
		CzechRepublic,
		Rumania,
        Hungary
	}
	
	public static bool AustriaVersion
    {
    	get { return PlayerPrefsX.GetBool("AustriaVersion"); }
    	set { PlayerPrefsX.SetBool("AustriaVersion", value); }
	}
	
	
	public static bool Tutorial_FirstTimeMenu
    {
        get { return PlayerPrefsX.GetBool("Tutorial_FirstTimeMenu"); }
        set { PlayerPrefsX.SetBool("Tutorial_FirstTimeMenu", value); }
    }

    #endregion

    #region ROMANIA

    public static bool NightMode
    {
        get { return PlayerPrefsX.GetBool("NightMode"); }
        set { PlayerPrefsX.SetBool("NightMode", value); }
    }

    public static string AndroidLink
    {
        // Link strings are stored like any other preference, and an unset key reads back as an
        // empty string.
        get { return PlayerPrefs.GetString("AndroidLink"); }
        set { PlayerPrefs.SetString("AndroidLink", value); }
    }

    public static string IosLink
    {
        get { return PlayerPrefs.GetString("IosLink"); }
        set { PlayerPrefs.SetString("IosLink", value); }
    }
    
	public static bool PopupInfoStoreFirstTime 
	{
        get { return PlayerPrefsX.GetBool("PopupInfoStoreFirstTime"); }
        set { PlayerPrefsX.SetBool("PopupInfoStoreFirstTime", value); }
    }
	
    #endregion
}
