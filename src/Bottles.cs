/*
 * Saves and reads a per-name timestamp in PlayerPrefs: the DateTime is stored as its string form
 * and parsed back, with a fixed fallback string when nothing is saved.
 */
using UnityEngine;
using System;

public class Bottles : UnityEngine.Object
{
    #region Methods
    public static void InitBottles()
    {
    }

    public static void SetUsedBottle(string name, DateTime dt)
    {
        PlayerPrefs.SetString(name, string.Empty + dt);
    }

    public static DateTime GetUsedBottle(string name) {

        return Convert.ToDateTime(PlayerPrefs.GetString(name, "1970/01/01 00:00:00"));
    }
    #endregion
}
