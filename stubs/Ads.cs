// Stand-in for the ad plug-ins the game calls: Leadbolt and Unity Ads through AdsTest, Google AdMob through
// AdmobAd. No ad network is reached: each call prints one line.
using System.Collections;
using UnityEngine;

public static class AdsTest
{
	public static void ShowLeadboltAudioAD()
	{
		Host.Print("AdsTest.ShowLeadboltAudioAD");
	}

	public static void ShowLeadboltIntertestial()
	{
		Host.Print("AdsTest.ShowLeadboltIntertestial");
	}

	public static void InitializeUnityAds(bool testMode)
	{
		Host.Print("AdsTest.InitializeUnityAds " + testMode);
	}

	public static IEnumerator displayunityads()
	{
		Host.Print("AdsTest.displayunityads");
		yield break;
	}
}

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void ShowInterstitialAd()
	{
		Host.Print("AdmobAd.ShowInterstitialAd");
	}

	public void LoadInterstitialAd(bool testMode)
	{
		Host.Print("AdmobAd.LoadInterstitialAd " + testMode);
	}
}
