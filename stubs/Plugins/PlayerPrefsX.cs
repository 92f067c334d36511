// Stands in for the PlayerPrefsX plugin: bools (int 0/1) and int arrays (comma-separated text) kept in PlayerPrefs.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key) != 0;
    }

    public static bool SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        return true;
    }

    public static int[] GetIntArray(string key)
    {
        string s = PlayerPrefs.GetString(key);
        return string.IsNullOrEmpty(s) ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
    }

    public static bool SetIntArray(string key, int[] values)
    {
        if (values == null)
        {
            return false;
        }
        PlayerPrefs.SetString(key, string.Join(",", values));
        return true;
    }
}
