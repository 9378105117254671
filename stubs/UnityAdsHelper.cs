// Stand-in for the Unity Ads helper: prints that the video ad was asked for and shows none.
using System;

public static class UnityAdsHelper {
	public static void ShowAd(){
		Console.WriteLine("UnityAdsHelper: video ad shown");
	}
}
