/*
 * Keeps the last minigame score and up to five top scores in PlayerPrefs. UpdateTop5 sorts
 * Top5List in descending order, keeps its first five entries and saves them. For example,
 * 90,70,50,40,30 plus 60 saves 90,70,60,50,40. Equal scores are kept.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class MinigameRankInfo
{
	public static int LastScore
	{
		get{ return PlayerPrefs.GetInt ("LastScore");}
		set{ PlayerPrefs.SetInt ("LastScore", value); }
	}
	public static int[] Top5Score 
	{
		get{ return PlayerPrefsX.GetIntArray ("Top5Score"); }
		set{ PlayerPrefsX.SetIntArray ("Top5Score", value); }
	}

	public static List<int> Top5List = new List<int>();

	public static void UpdateTop5()
	{
		Top5List.Sort();
		Top5List.Reverse();

		if (Top5List.Count > 5)
		{
			Top5List.RemoveRange (5, Top5List.Count - 5);			
		}

		Top5Score = Top5List.ToArray();

		Debug.Log (Top5Score.Length);
		for (int i = 0; i < Top5Score.Length; i++) 
		{
			Debug.Log (i + ": " + Top5Score[i]);
		}
		
	}
}
