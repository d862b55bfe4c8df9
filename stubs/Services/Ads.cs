// Stands in for the game's ad service: no ad is ever available, so nothing is shown and no reward is granted.
using System;
using UnityEngine;

public class Ads : MonoBehaviour
{
	public static void HideBanner()
	{
		Console.WriteLine("ads: no ad is available (banner)");
	}

	public void ShowInter()
	{
		Console.WriteLine("ads: no ad is available (interstitial)");
	}

	public void ShowReward(int kind)
	{
		Console.WriteLine("ads: no ad is available (reward " + kind + ")");
	}
}
