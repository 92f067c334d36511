/*
 * Static helpers over PlayerPrefs for score, rango and the selected character name, plus two
 * static fields kept only in memory.
 */
using UnityEngine;

public class Common : Object
{
    public static int selScenario = 1;
    public static int language;

    //Score variables
    public static void ResetScore()
    {
        PlayerPrefs.SetInt("score", 0);
    }

    public static int getScore()
    {
        return PlayerPrefs.GetInt("score", 0);
    }

    public static void addScore(int score)
    {
        int previousScore = getScore();
        // Reads and then writes, so the stored total grows by score, with a missing score counted
        // as 0.
        PlayerPrefs.SetInt("score", previousScore + score);
    }

    //Rango variables
    public static int getRango()
    {
        return PlayerPrefs.GetInt("rango", 0);
    }

    public static void setRango(int rango)
    {
        PlayerPrefs.SetInt("rango", rango);
    }

    //Character Player variables
    public static void setSelCharacterPlayer(string name)
    {
        // Same key as Character.Selected.Name, but the name is stored as given, without
        // NameCorrector or lowercasing.
        PlayerPrefs.SetString("selected_character", name);
    }

    public static string getSelCharacterPlayer()
    {
        return PlayerPrefs.GetString("selected_character", string.Empty);
    }
}
