/*
 * Tracks per-character progress in PlayerPrefs. Each nested static class builds its keys from its
 * Name and exposes unlock, map position, power or action values, while Selected reads the same
 * keys through the name saved under selected_character. Select passes aliases through
 * NameCorrector and stores the result in lowercase. The query helpers switch Selected to another
 * name, read a flag and switch back, so each call rewrites the selected_character entry. Minimum
 * action values come from the cards in one shared DBCards.
 */
using System.Linq;
using UnityEngine;

public static class Character
{
    /// <summary>
    /// Constructing DBCards builds every card, and each Card constructor writes PlayerPrefs
    /// entries. The nested classes read their MinActios from these cards.
    /// </summary>
    private static readonly DBCards _db = new DBCards();

    #region Methods
    /// <summary>
    /// Stores the canonical lowercase name. For example, "ELE2" is matched as "ele2", becomes
    /// AC2.Name, and "ac2" is stored.
    /// </summary>
    public static void Select(string name)
    {
        name = NameCorrector(name);
        Character.Selected.Name = name.ToLower();
    }
   
    /// <summary>
    /// Lowercases the input and matches it against the known aliases to return that character's
    /// Name. Unmatched input comes back unchanged, case included: "Mr. Fluff" gives "floff", while
    /// "AC" gives "AC".
    /// </summary>
    public static string NameCorrector(string name)
    {
        switch (name.ToLower())
        {
            case "ac1":
            case "ele":
            case "ele1":
                name = AC.Name;
                break;
            case "ele2":
                name = AC2.Name;
                break;
            case "ti1":
            case "casei":
            case "casei1":
                name = TI.Name;
                break;
            case "casei2":
                name = TI2.Name;
                break;
            case "mel1":
            case "nitas":
            case "nitass":
            case "nitass1":
            case "nitas1":
                name = MEL.Name;
                break;
            case "nitass2":
            case "nitas2":
                name = MEL2.Name;
                break;
            case "chupper1":
            case "chopper":
            case "choper":
            case "Chupper":
            case "chuper":
                name = CHUPPER.Name;
                break;
            case "flof":
            case "fluff":
            case "fluf":
            case "floff":
            case "fflof":
            case "mr. floff":
            case "mr. fluff":
            case "mr. flof":
            case "mr.flof":
            case "mrflof":
            case "mrfloff":
            case "mr. fluf":
                name = FLOFF.Name;
                break;
            case "mr.ha":
            case "mr. ha":
            case "mr ha":
            case "ha":
            case "mrsha":
            case "mrs ha":
            case "mrs.ha":
            case "mrs. ha":
                name = MRSHA.Name;
                break;
            case "lordfear":
            case "lord terror":
            case "mr fear":
            case "lordterror":
                name = LORDFEAR.Name;
                break;
            case "malactic":
            case "malactik":
                name = MALAKTIC.Name;
                break;
            case "teamprirera":
            case "prirerateam":
            case "prirera team":
                name = TEAMPRIRERA.Name;
                break;
            default:
                break;
        }

        return name;
    }
    /// <summary>
    /// Reads Selected.Unlocked for the given name. Its key equals the nested class key, so "mrsha"
    /// resolves to "mrha" and reads "mrhaCharacter_Unlocked".
    /// </summary>
    public static bool IsThisCharacterUnlocked(string name)
    {
        //JUGGLE!
        string lastName = Character.Selected.Name;
        Select(name);
        bool unlocked = Character.Selected.Unlocked;
        // The previous name goes back through Select, so it is normalized and lowercased again. An
        // empty selection stays empty.
        Select(lastName);
        //END

        return unlocked;
    }

    /// <summary>
    /// Uses the same switch, read and restore pattern to read the name + "Finished" key.
    /// </summary>
    public static bool IsThisCharacterFinished(string name)
    {
        //JUGGLE!
        string lastName = Character.Selected.Name;
        Select(name);
        bool finished = Character.Selected.Finished;
        Select(lastName);
        //END

        return finished;
    }

    /// <summary>
    /// Sets the unlock flag only when it is not already set, and logs a rich-text colored message
    /// in both cases. The write goes through Selected while the name is temporarily selected.
    /// </summary>
    public static void UnlockCharacter(string name)
    {
        if (!IsThisCharacterUnlocked(name))
        {
            //JUGGLE!
            string lastName = Character.Selected.Name;
            Select(name);
            Character.Selected.Unlocked = true;
            Select(lastName);
            //END
            Debug.Log("<color=green>" + name + " is now unlocked!!</color>");
        }
        else
        {
            Debug.Log("<color=red>" + name + " is already unlocked!!</color>");
        }
    }

    /// <summary>
    /// The key uses the corrected name lowercased, as Selected.NightModeUnlocked reads it.
    /// </summary>
    public static bool UnlockNightMode(string name)
    {
        name = NameCorrector(name).ToLower();
        Debug.Log("<color=white> Night Mode Unlocked for <" + name + "> Character!");
        return PlayerPrefsX.SetBool(name + "NightMode", true);
    }

    /// <summary>
    /// Returns true only if all twelve flags are set, and the &amp;&amp; chain stops at the first
    /// locked one. Short names are resolved by NameCorrector, so "lordfear" checks "lord
    /// fearCharacter_Unlocked" and "malactic" checks "malakticCharacter_Unlocked".
    /// </summary>
    public static bool AllCharactersUnlocked()
    {
        return IsThisCharacterUnlocked("ac")
            && IsThisCharacterUnlocked("ac2")
            && IsThisCharacterUnlocked("ti")
            && IsThisCharacterUnlocked("ti2")
            && IsThisCharacterUnlocked("mel")
            && IsThisCharacterUnlocked("mel2")
            && IsThisCharacterUnlocked("chupper")
            && IsThisCharacterUnlocked("floff")
            && IsThisCharacterUnlocked("lordfear")
            && IsThisCharacterUnlocked("mrsha")
            && IsThisCharacterUnlocked("malactic")
            && IsThisCharacterUnlocked("teamprirera");
    }

    /// <summary>
    /// Keys for the first good character, each prefixed with "ac". Name must equal what Select
    /// stores, because Selected reads these same keys.
    /// </summary>
    public static class AC
    {
        public static readonly string Name = "ac";
		/// <summary>
		/// The Ac card's action value, which its constructor sets from defensa: 40.
		/// </summary>
		public static readonly int MinActios = _db.LoadBuenosCardByName("Ac").actios;
        
		public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(AC.Name + "Character_Unlocked");
            }
            set
            {
                PlayerPrefsX.SetBool(AC.Name + "Character_Unlocked", value);
            }
        }

        public static int MapPosition
        {
            get
            {
                // Returns 0 when nothing is saved.
                return PlayerPrefs.GetInt(AC.Name + "CharacterMapPosition");
            }
            set
            {
                PlayerPrefs.SetInt(AC.Name + "CharacterMapPosition", value);
            }
        }

        public static bool Powered
        {
            get
            {
                return PlayerPrefsX.GetBool(AC.Name + "Character_Powered");

            }
            set
            {
                PlayerPrefsX.SetBool(AC.Name + "Character_Powered", value);
            }
        }

        /// <summary>
        /// Computed rather than stored: MinActios, plus 5 when Powered, so 40 or 45.
        /// </summary>
        public static int Actios
        {
            get
            {
                if (!Powered)
                {
                    return MinActios;
                }

                return MinActios + 5;
            }
        }
    }

    /// <summary>
    /// Same layout as AC with the prefix "ac2". The Ac2 card gives 45, so Actios is 45 or 50.
    /// </summary>
    public static class AC2
    {
        public static readonly string Name = "ac2";
		public static readonly int MinActios = _db.LoadBuenosCardByName("Ac2").actios;

        public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(AC2.Name + "Character_Unlocked");
            }
            set
            {
                PlayerPrefsX.SetBool(AC2.Name + "Character_Unlocked", value);
            }
        }

        public static int MapPosition
        {
            get
            {
                return PlayerPrefs.GetInt(AC2.Name + "CharacterMapPosition");
            }
            set
            {
                PlayerPrefs.SetInt(AC2.Name + "CharacterMapPosition", value);
            }
        }

        /// <summary>
        /// This flag is also written when Selected.Powered is set while "ac" is selected, because
        /// that setter writes the name + "2" key as well.
        /// </summary>
        public static bool Powered
        {
            get
            {
                return PlayerPrefsX.GetBool(AC2.Name + "Character_Powered");

            }
            set
            {
                PlayerPrefsX.SetBool(AC2.Name + "Character_Powered", value);
            }
        }

        public static int Actios
        {
            get
            {
                if (!Powered)
                {
                    return MinActios;
                }

                return MinActios + 5;
            }
        }
    }

    /// <summary>
    /// Same layout with the prefix "mel". The Mel card gives 35, so Actios is 35 or 40.
    /// </summary>
    public static class MEL
    {
        public static readonly string Name = "mel";
		public static readonly int MinActios = _db.LoadBuenosCardByName("Mel").actios;

        public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(MEL.Name + "Character_Unlocked");
            }
            set
            {
                PlayerPrefsX.SetBool(MEL.Name + "Character_Unlocked", value);
            }
        }


        public static int MapPosition
        {
            get
            {
                return PlayerPrefs.GetInt(MEL.Name + "CharacterMapPosition");
            }
            set
            {
                PlayerPrefs.SetInt(MEL.Name + "CharacterMapPosition", value);
            }
        }
        public static bool Powered
        {
            get
            {
                return PlayerPrefsX.GetBool(MEL.Name + "Character_Powered");

            }
            set
            {
                PlayerPrefsX.SetBool(MEL.Name + "Character_Powered", value);
            }

        }
        public static int Actios
        {
            get
            {
                if (!Powered)
                {
                    return MinActios;
                }

                return MinActios + 5;
            }
        }
    }

    /// <summary>
    /// Prefix "mel2". The Mel2 card gives 40, so Actios is 40 or 45.
    /// </summary>
    public static class MEL2
    {
        public static readonly string Name = "mel2";
		public static readonly int MinActios = _db.LoadBuenosCardByName("Mel2").actios;


        public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(MEL2.Name + "Character_Unlocked");
            }
            set
            {
                PlayerPrefsX.SetBool(MEL2.Name + "Character_Unlocked", value);
            }
        }


        public static int MapPosition
        {
            get
            {
                return PlayerPrefs.GetInt(MEL2.Name + "CharacterMapPosition");
            }
            set
            {
                PlayerPrefs.SetInt(MEL2.Name + "CharacterMapPosition", value);
            }
        }
        public static bool Powered
        {
            get
            {
                return PlayerPrefsX.GetBool(MEL2.Name + "Character_Powered");

            }
            set
            {
                PlayerPrefsX.SetBool(MEL2.Name + "Character_Powered", value);
            }
        }
        public static int Actios
        {
            get
            {
                if (!Powered)
                {
                    return MinActios;
                }

                return MinActios + 5;
            }
        }
    }

    /// <summary>
    /// Prefix "ti". The Ti card gives 30, so Actios is 30 or 35.
    /// </summary>
    public static class TI
    {
        public static readonly string Name = "ti";
		public static readonly int MinActios = _db.LoadBuenosCardByName("Ti").actios;

        public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(TI.Name + "Character_Unlocked");
            }
            set
            {
                PlayerPrefsX.SetBool(TI.Name + "Character_Unlocked", value);
            }
        }


        public static int MapPosition
        {
            get
            {
                return PlayerPrefs.GetInt(TI.Name + "CharacterMapPosition");
            }
            set
            {
                PlayerPrefs.SetInt(TI.Name + "CharacterMapPosition", value);
            }
        }
        public static bool Powered
        {
            get
            {
                return PlayerPrefsX.GetBool(TI.Name + "Character_Powered");

            }
            set
            {
                PlayerPrefsX.SetBool(TI.Name + "Character_Powered", value);
            }

        }
        public static int Actios
        {
            get
            {
                if (!Powered)
                {
                    return MinActios;
                }

                return MinActios + 5;
            }
        }
    }

    /// <summary>
    /// Prefix "ti2". The Ti2 card gives 35, so Actios is 35 or 40.
    /// </summary>
    public static class TI2
    {
        public static readonly string Name = "ti2";
		public static readonly int MinActios = _db.LoadBuenosCardByName("Ti2").actios;

        public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(TI2.Name + "Character_Unlocked");
            }
            set
            {
                PlayerPrefsX.SetBool(TI2.Name + "Character_Unlocked", value);
            }
        }


        public static int MapPosition
        {
            get
            {
                return PlayerPrefs.GetInt(TI2.Name + "CharacterMapPosition");
            }
            set
            {
                PlayerPrefs.SetInt(TI2.Name + "CharacterMapPosition", value);
            }
        }
        public static bool Powered
        {
            get
            {
                return PlayerPrefsX.GetBool(TI2.Name + "Character_Powered");

            }
            set
            {
                PlayerPrefsX.SetBool(TI2.Name + "Character_Powered", value);
            }

        }
        public static int Actios
        {
            get
            {
                if (!Powered)
                {
                    return MinActios;
                }

                return MinActios + 5;
            }
        }
    }
   
    /// <summary>
    /// The evil characters keep no map position or power flag. Their action value is stored and
    /// read back with a floor.
    /// </summary>
    public static class CHUPPER
    {
        public static readonly string Name = "chupper";
		/// <summary>
		/// The Chupper card's defensa: 25.
		/// </summary>
		public static readonly int MinActios = _db.LoadMalosCardByName("Chupper").actios;
        
		public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(CHUPPER.Name + "Character_Unlocked");

            }
            set
            {
                PlayerPrefsX.SetBool(CHUPPER.Name + "Character_Unlocked", value);

            }
        }

        /// <summary>
        /// Returns the stored value unless it is below MinActios. With nothing stored, GetInt gives
        /// 0 and 25 comes back; a stored 32 gives 32.
        /// </summary>
        public static int Actios
        {
            get
            {
                if (PlayerPrefs.GetInt(CHUPPER.Name + "_actios") < MinActios)
                {
                    return MinActios;
                }

                return PlayerPrefs.GetInt(CHUPPER.Name + "_actios");
            }
            // Stores any value, even one below the floor, because the getter applies the floor on
            // read.
            set
            {
                PlayerPrefs.SetInt(CHUPPER.Name + "_actios", value);
            }
        }
    }
    
    /// <summary>
    /// Prefix "floff", with the minimum from the MrFlof card: 30.
    /// </summary>
    public static class FLOFF
    {
        public static readonly string Name = "floff";
		public static readonly int MinActios = _db.LoadMalosCardByName("MrFlof").actios;
        
		public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(FLOFF.Name + "Character_Unlocked");

            }
            set
            {
                PlayerPrefsX.SetBool(FLOFF.Name + "Character_Unlocked", value);
            }
        }

        public static int Actios
        {
            get
            {
                // Logs the minimum and the stored value on every read.
                Debug.Log(MinActios);
                Debug.Log(PlayerPrefs.GetInt(FLOFF.Name + "_actios"));

                if (PlayerPrefs.GetInt(FLOFF.Name + "_actios") < MinActios)
                {
                    return MinActios;
                }

                return PlayerPrefs.GetInt(FLOFF.Name + "_actios");
            }
            set
            {
                PlayerPrefs.SetInt(FLOFF.Name + "_actios", value);
            }
        }
    }

    /// <summary>
    /// Name is "mrha", which is what NameCorrector returns for aliases such as "mrsha" and "mr.
    /// ha". The minimum comes from the MrsHa card: 35.
    /// </summary>
    public static class MRSHA
    {
        public static readonly string Name = "mrha";
		public static readonly int MinActios = _db.LoadMalosCardByName("MrsHa").actios;
        
		public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(MRSHA.Name + "Character_Unlocked");

            }
            set
            {
                PlayerPrefsX.SetBool(MRSHA.Name + "Character_Unlocked", value);
            }
        }

        public static int Actios
        {
            get
            {
                Debug.Log(MinActios);
                Debug.Log(PlayerPrefs.GetInt(MRSHA.Name + "_actios"));

                if (PlayerPrefs.GetInt(MRSHA.Name + "_actios") < MinActios)
                {
                    return MinActios;
                }

                return PlayerPrefs.GetInt(MRSHA.Name + "_actios");
            }
            set
            {
                PlayerPrefs.SetInt(MRSHA.Name + "_actios", value);
            }
        }
    }

    /// <summary>
    /// The name contains a space, so keys look like "lord fear_actios". The minimum comes from the
    /// LordFear card: 40.
    /// </summary>
    public static class LORDFEAR
    {
        public static readonly string Name = "lord fear";
		public static readonly int MinActios = _db.LoadMalosCardByName("LordFear").actios;
        
		public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(LORDFEAR.Name + "Character_Unlocked");

            }
            set
            {
                PlayerPrefsX.SetBool(LORDFEAR.Name + "Character_Unlocked", value);
            }
        }

        public static int Actios
        {
            get
            {
                Debug.Log(MinActios);
                Debug.Log(PlayerPrefs.GetInt(LORDFEAR.Name + "_actios"));

                if (PlayerPrefs.GetInt(LORDFEAR.Name + "_actios") < MinActios)
                {
                    return MinActios;
                }

                return PlayerPrefs.GetInt(LORDFEAR.Name + "_actios");
            }
            set
            {
                PlayerPrefs.SetInt(LORDFEAR.Name + "_actios", value);
            }
        }
    }

    /// <summary>
    /// Prefix "malaktic", with a minimum of 50 from the Malaktic card.
    /// </summary>
    public static class MALAKTIC
    {
        public static readonly string Name = "malaktic";
		public static readonly int MinActios = _db.LoadMalosCardByName("Malaktic").actios;

        public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(MALAKTIC.Name + "Character_Unlocked");

            }
            set
            {
                PlayerPrefsX.SetBool(MALAKTIC.Name + "Character_Unlocked", value);
            }
        }

        public static int Actios
        {
            get
            {
                Debug.Log(MinActios);
                Debug.Log(PlayerPrefs.GetInt(MALAKTIC.Name + "_actios"));

                if (PlayerPrefs.GetInt(MALAKTIC.Name + "_actios") < MinActios)
                {
                    return MinActios;
                }

                return PlayerPrefs.GetInt(MALAKTIC.Name + "_actios");
            }
            set
            {
                PlayerPrefs.SetInt(MALAKTIC.Name + "_actios", value);
            }
        }
    }

    /// <summary>
    /// Keeps only an unlock flag. Selected.Actios reads this name through its default branch.
    /// </summary>
    public static class TEAMPRIRERA
    {
        public static readonly string Name = "team prirera";
		public static readonly int MinActios = _db.LoadMalosCardByName("Malaktic").actios;

        public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(TEAMPRIRERA.Name + "Character_Unlocked");

            }
            set
            {
                PlayerPrefsX.SetBool(TEAMPRIRERA.Name + "Character_Unlocked", value);
            }
        }
    }

    /// <summary>
    /// Gives access to whichever name is saved under selected_character. Every property builds its
    /// key from that name at call time, so changing Name retargets all of them.
    /// </summary>
    public static class Selected
    {
        public static string Name
        {
            get
            {
                // Returns an empty string when nothing has been selected, which gives keys with no
                // prefix.
                return PlayerPrefs.GetString("selected_character");
            }
            set
            {
                PlayerPrefs.SetString("selected_character", value);
            }
        }

        /// <summary>
        /// Drops everything from the first '2' onward, so "mel2" and "mel" both look up "mel Name"
        /// through LanguageManager.GetText.
        /// </summary>
        public static string TraducedName
        {
            get
            {
                string baseName = Name.ToLower();
                if (Name.Contains("2"))
                {
                    baseName = baseName.Split('2')[0];
                }



                return LanguageManager.GetText(baseName + " Name");
            }
        }

        /// <summary>
        /// Key is the selected name + "Finished", the same key IsThisCharacterFinished reads.
        /// </summary>
        public static bool Finished {
            get {
                return PlayerPrefsX.GetBool(Character.Selected.Name + "Finished");
            }
            set {
                PlayerPrefsX.SetBool(Character.Selected.Name + "Finished", value);
            }
        }

        /// <summary>
        /// Same key as the nested classes' Unlocked, so both paths see one flag.
        /// </summary>
        public static bool Unlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(Character.Selected.Name + "Character_Unlocked");
            }
            set
            {
                PlayerPrefsX.SetBool(Character.Selected.Name + "Character_Unlocked", value);
            }
        }

        public static int MapPosition
        {
            get
            {
                return PlayerPrefs.GetInt(Character.Selected.Name + "CharacterMapPosition");
            }
            set
            {
                PlayerPrefs.SetInt(Character.Selected.Name + "CharacterMapPosition", value);
            }
        }

        /// <summary>
        /// The setter also writes the name + "2" key, so with "ti" selected TI2.Powered changes
        /// too. The getter reads only the selected name's own key.
        /// </summary>
        public static bool Powered
        {
            get
            {
                return PlayerPrefsX.GetBool(Character.Selected.Name + "Character_Powered");

            }
            set
            {
                PlayerPrefsX.SetBool(Character.Selected.Name + "Character_Powered", value);
                PlayerPrefsX.SetBool(Character.Selected.Name + "2Character_Powered", value);
            }
        }

        public static bool NightModeUnlocked
        {
            get
            {
                return PlayerPrefsX.GetBool(Character.Selected.Name.ToLower() + "NightMode");

            }
            set
            {
                PlayerPrefsX.SetBool(Character.Selected.Name.ToLower() + "NightMode", value);
            }
        }

        /// <summary>
        /// The getter dispatches on the stored name, which Select keeps lowercase, to the matching
        /// class. Any other name, such as "team prirera", reads name + "_actios" and gets 0 when
        /// nothing is saved.
        /// </summary>
        public static int Actios
        {
            get
            {
                switch (Name)
                {
                    case "ac":
                        return Character.AC.Actios;
                    case "ac2":
                        return Character.AC2.Actios;
                    case "ti":
                        return Character.TI.Actios;
                    case "ti2":
                        return Character.TI2.Actios;
                    case "mel":
                        return Character.MEL.Actios;
                    case "mel2":
                        return Character.MEL2.Actios;
                    case "chupper":
                        return Character.CHUPPER.Actios;
                    case "floff":
                        return Character.FLOFF.Actios;
                    case "mrha":
                        return Character.MRSHA.Actios;
                    case "lord fear":
                        return Character.LORDFEAR.Actios;
                    case "malaktic":
                        return Character.MALAKTIC.Actios;
                    default:
                        return PlayerPrefs.GetInt(Character.Selected.Name + "_actios");
                }


            }
            // Always writes name + "_actios". The evil characters' getters read that key, while
            // the ac, ti and mel getters ignore it and work from Powered.
            set
            {
                PlayerPrefs.SetInt(Character.Selected.Name + "_actios", value);
            }
        }
    }

    #endregion
}
