// Stand-in for the ad service behind TGAds: a banner shown or hidden, interstitials logged, rewarded videos counted as watched.
using System;
using UnityEngine;

/// <summary>
/// Sits on the persistent BrilaNia object. No ad network is reached: the banner is a state,
/// ShowBanner raises onBannerShow, an interstitial is only logged, and a rewarded video counts as
/// watched at once and raises onRewardedCompleted.
/// </summary>
public class TGAds : MonoBehaviour
{
	public event Action onBannerShow;
	public event Action onRewardedCompleted;

	bool bannerShown;


	public void ShowBanner()
	{
		bannerShown = true;
		if (onBannerShow != null)
		{
			onBannerShow();
		}
	}

	public void HideBanner()
	{
		bannerShown = false;
	}

	/// <summary>Would make room on the canvas for a banner; with no banner drawn here, the canvas stays as it is.</summary>
	public void CheckBannerDisplayed(Canvas canvas)
	{
	}

	public void ShowInterstitial()
	{
		Debug.Log("TGAds: interstitial ad shown.");
	}

	public void ShowRewarded()
	{
		Debug.Log("TGAds: rewarded video watched.");
		if (onRewardedCompleted != null)
		{
			onRewardedCompleted();
		}
	}
}
