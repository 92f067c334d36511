using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// LanguageManager.cs
/// </summary>
public class LanguageManager : MonoBehaviour
{
    private static LanguageManager instance;

    /// <summary>
    /// Static, so the loaded table survives scene changes and is shared by every caller of GetText.
    /// </summary>
    private static Hashtable textTable;

    private LanguageManager()
    {
    }

    private static LanguageManager Instance
    {
        get
        {
            // A manager is created on demand, so calling LoadLanguage never needs one placed in
            // the scene first.
            if (instance == null)
            {
                var _gameObj = new GameObject("Default LanguageManager");
                instance = (LanguageManager)_gameObj.AddComponent(typeof(LanguageManager));
            }
            return instance;
        }
    }

    public static LanguageManager GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Loads language file in Resources/Languages folder.
    /// 
    /// the language file must be written in the form of
    /// 
    ///  key=text
    /// 
    /// </summary>
    /// <param name="lang">Name of Language</param>
    /// <returns>bool</returns>
    public static bool LoadLanguage(int lang)
    {
        // Numbers 0 to 5 map to file names under Resources/Languages; any other number loads
        // nothing and returns false.
        switch (lang)
        {
            case 0:
                {
                    return LoadLanguage("Germany");
                }
            case 1:
                {
                    return LoadLanguage("Austria");
                }
            case 2:
                {
                    return LoadLanguage("Belgium");
                }
            case 3:
                {
                    return LoadLanguage("Switzerland");
                }
            case 4:
                {
                    return LoadLanguage("Spain");
                }
            case 5:
                {
                    return LoadLanguage("English");
                }
            default:
                {
                    return false;
                }
        }
    }

    /// <summary>
    /// Loads language file in Resources/Languages folder.
    /// 
    /// the language file must be written in the form of
    /// 
    ///  key=text
    /// 
    /// </summary>
    /// <param name="filename">Filename of language file</param>
    /// <returns>bool</returns>
    public static bool LoadLanguage(string filename)
    {
        GetInstance();
        if (filename != null)
        {
            var _path = "Languages/" + filename;
            var _file = (TextAsset)Resources.Load(_path);

            if (_file == null)
            {
                Debug.LogError("[LanguageManager] " + _path + " file not found.");
                return false;
            }

            if (textTable == null)
            {
                textTable = new Hashtable();
            }

            // Cleared before parsing, so keys from a previously loaded language never remain.
            textTable.Clear();

            var _sr = new StringReader(_file.text);
            string _lineText;
            string _key = null;
            string _text;
            while ((_lineText = _sr.ReadLine()) != null)
            {
                // Splits at the first '=', so the text may itself contain '='; lines without '='
                // are skipped.
                var _idxEqual = _lineText.IndexOf("=");
                if (_idxEqual < 0) continue;
                _key = _lineText.Substring(0, _idxEqual);
                _text = _lineText.Substring(_idxEqual + 1, _lineText.Length - (_idxEqual + 1));
                if (_key != null && _text != null)
                {
                    // Hashtable.Add throws on a duplicate key, so each key may appear only once
                    // per file.
                    textTable.Add(_key, _text);
                    _text = null;
                    _key = null;
                }
            }
            _sr.Close();
        }
        else
        {
            Debug.Log("[TextManager] loading default language.");
            // A null filename drops the table entirely, so GetText then returns every key
            // unchanged.
            textTable = null;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Converts key to a text of the loaded language using lauguge file.
    /// If no key found in language file, the key is returned.
    /// </summary>
    /// <param name="key"></param>
    /// <returns>string</returns>
    public static string GetText(string key)
    {
        if (key != null && (textTable != null) && textTable.ContainsKey(key))
        {
            var _value = (string)textTable[key];
            // An empty value counts as untranslated and the key itself is returned.
            if (_value.Length > 0)
            {
                key = _value;
            }
        }
        return key;
    }
}
