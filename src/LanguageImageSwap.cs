/*
 * At Start, sets ImageTarget's sprite from the first LanguageSetup entry matching PPref.Language;
 * no match leaves the sprite as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageImageSwap : MonoBehaviour {

    public Image ImageTarget;

    public LanguageSetupClass[] LanguageSetup;
    
    void Start() {
        for(int i = 0; i < LanguageSetup.Length; i++) {   
            // Matches by enum member name, so the stored string must equal it exactly, case
            // included.
            if (PPref.Language != LanguageSetup[i].Language.ToString())
               continue;

            ImageTarget.sprite = LanguageSetup[i].Spr;
    
            break;
        }
    }

    [System.Serializable]
    public class LanguageSetupClass {
        public string LangName;
        public PPref.Languages Language;
        public Sprite Spr;
    }
}
