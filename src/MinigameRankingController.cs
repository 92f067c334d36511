/*
 * On scene start, merges the stored top scores with the last score, saves the new top five and
 * shows them. ScoreRank needs as many Text entries as saved scores, up to five.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class MinigameRankingController : MonoBehaviour {

	public Text LastScore;

	public Text[] ScoreRank;

	void Start()
	{ 
		MinigameRankInfo.Top5List = MinigameRankInfo.Top5Score.ToList ();

		MinigameRankInfo.Top5List.Add (MinigameRankInfo.LastScore);

		MinigameRankInfo.UpdateTop5 ();

		LastScore.text = MinigameRankInfo.LastScore.ToString ();

		for (int i = 0; i < MinigameRankInfo.Top5Score.Length; i++)
		{
			ScoreRank [i].text = MinigameRankInfo.Top5Score [i].ToString ();
		}
	}
}
