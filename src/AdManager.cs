using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// The full-screen ad: prepared before a level, shown by the game-over screen on its turn.
/// </summary>
public class AdManager : MonoSingleton<AdManager>, IAd
{
	public string fullscreenAdUnitId = "fullscreen-ad-unit";
	private IGoogleMobileAdsInterstitialClient interstitial;

	public void prepareFullscreenAd ()
	{
		if (interstitial != null)
			interstitial.DestroyInterstitial ();
		interstitial = new InterstitialClient ();
		interstitial.CreateInterstitialAd (fullscreenAdUnitId);
		interstitial.LoadAd (new AdRequest ());
	}

	public void showFullsreenAd ()
	{
		if (interstitial != null && interstitial.IsLoaded ())
			interstitial.ShowInterstitial ();
	}
}
