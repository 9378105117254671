// Stand-in for the AdMob ad service: prints what it is asked and shows no ad.
using System;

public class AdmobAd {
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance(){
		return instance;
	}

	public void LoadInterstitialAd(bool value){
		Console.WriteLine("AdmobAd: interstitial loaded (" + value + ")");
	}

	public void ShowInterstitialAd(){
		Console.WriteLine("AdmobAd: interstitial shown");
	}
}
