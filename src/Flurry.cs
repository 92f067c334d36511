/*
 * Starts an analytics session once per app run, choosing API keys from the stored language.
 * Because firstTime is static, it is shared by all instances: later Start calls on any Flurry
 * component skip the whole block.
 */
using UnityEngine;

public class Flurry : MonoBehaviour {

    private string ios_key;
    private string android_key;

    private static bool firstTime = true;

    public void Start()
    {
        if (firstTime)
        {

            #region KEYS

            // Each branch compares against the enum name as text. If the language matches none of
            // the five, both keys stay null, and null is what the session start receives.
            if (PPref.Language == PPref.Languages.Czech.ToString())
            {
                ios_key = "YOUR_FLURRY_IOS_KEY_CZECH";
                android_key = "YOUR_FLURRY_ANDROID_KEY_CZECH";
            }
            else if (PPref.Language == PPref.Languages.Hungarian.ToString())
            {
                ios_key = "YOUR_FLURRY_IOS_KEY_HUNGARIAN";
                android_key = "YOUR_FLURRY_ANDROID_KEY_HUNGARIAN";
            }
            else if (PPref.Language == PPref.Languages.Italian.ToString())
            {
                ios_key = "YOUR_FLURRY_IOS_KEY_ITALIAN";
                android_key = "YOUR_FLURRY_ANDROID_KEY_ITALIAN";
            }
            else if (PPref.Language == PPref.Languages.Rumanian.ToString())
            {
                ios_key = "YOUR_FLURRY_IOS_KEY_RUMANIAN";
                android_key = "YOUR_FLURRY_ANDROID_KEY_RUMANIAN";
            }
            else if (PPref.Language == PPref.Languages.Slovak.ToString())
            {
                ios_key = "YOUR_FLURRY_IOS_KEY_SLOVAK";
                android_key = "YOUR_FLURRY_ANDROID_KEY_SLOVAK";
            }


            #endregion

            FlurryAndroid.onStartSession(android_key, true, true);
            // Cleared only after the session call, so a throwing call would let the next Start try
            // again.
            firstTime = false;
            print("FLURRY init - LOCALATION: " + PPref.Localation + " LANGUAGE: " + PPref.Language + " IS GERMANY, IS VERSION AUSTRIA: " + PPref.AustriaVersion);
        }
    }


}
