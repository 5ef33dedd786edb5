// Stand-ins for the outside services the menus call: the ad network (AdsManager), the
// cross-promotion banners (CrossPromoManager) and the store's rating prompt (RateUs). Nothing is
// shown for real: each prints what would be shown.
using System;
using UnityEngine;

public class AdsManager {
	static readonly AdsManager _instance = new AdsManager();

	public static AdsManager SharedInstance { get { return _instance; } }

	/// <summary>The reward that a rewarded video hands on when it is watched to the end.</summary>
	public int rewardAmount = 100;

	public Action<int> OnRewardedVideoCompleted;

	public void ShowAds ()
	{
		Debug.Log("Ad: banner");
	}

	public void ShowInterstitialAds ()
	{
		Debug.Log("Ad: interstitial");
	}

	public void ShowVideoInterstitialAds ()
	{
		Debug.Log("Ad: video interstitial");
	}

	public void ShowMoreGames ()
	{
		Debug.Log("Ad: more games page");
	}

	/// <summary>The video is always watched to the end here.</summary>
	public void ShowRewardedVideoAds ()
	{
		Debug.Log("Ad: rewarded video");
		OnRewardedVideoCompleted(rewardAmount);
	}
}

public class CrossPromoManager {
	static readonly CrossPromoManager _instance = new CrossPromoManager();

	public static CrossPromoManager SharedInstance { get { return _instance; } }

	public void LoadBannerAd (GameObject banner)
	{
		banner.SetActive(true);
	}
}

public class RateUs {
	static readonly RateUs _instance = new RateUs();

	public static RateUs SharedInstance { get { return _instance; } }

	public void ShowRateUs (bool show)
	{
		Debug.Log("Rate us prompt: " + show);
	}
}
