// Stands in for the game's Google Play Games service: nobody is signed in, so calls do nothing.
using System;
using UnityEngine;

public class GPGS : MonoBehaviour
{
	public bool isLogin;

	public void SendAchievementScore(string id, int score)
	{
		Console.WriteLine("Google Play Games: nobody is signed in (achievement " + id + ", " + score + ")");
	}

	public void ShowLeaderBoard()
	{
		Console.WriteLine("Google Play Games: nobody is signed in (leaderboard)");
	}

	public void ShowAchieveBoard()
	{
		Console.WriteLine("Google Play Games: nobody is signed in (achievements)");
	}
}
