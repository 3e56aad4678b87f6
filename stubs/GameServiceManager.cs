// Stand-in for the sign-in, leaderboard and achievements service: scores and achievements are kept
// and printed, and what would show on screen is told.
using System.Collections.Generic;
using UnityEngine;

public class GameServiceManager
{
	public static readonly GameServiceManager Instance = new GameServiceManager ();

	public bool connected;
	public readonly List<int> postedScores = new List<int> ();
	public readonly List<AchievementType> unlocked = new List<AchievementType> ();

	public bool IsConnected ()
	{
		return connected;
	}

	public void Connect ()
	{
		connected = true;
		Debug.Log ("Game services: signed in");
	}

	public void PostTopScore (int score, bool isHighScore)
	{
		postedScores.Add (score);
		Debug.Log ("Game services: top score " + score + " posted");
	}

	public void UnlockAchievement (AchievementType achievement)
	{
		unlocked.Add (achievement);
		Debug.Log ("Game services: achievement " + achievement + " unlocked");
	}

	public void ShowTopScores ()
	{
		Debug.Log ("Game services: the leaderboard shows");
	}

	public void ShowAchievements ()
	{
		Debug.Log ("Game services: the achievements show");
	}
}
