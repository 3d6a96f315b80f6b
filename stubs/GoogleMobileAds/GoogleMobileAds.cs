// Stand-in for the mobile ads SDK, an ad network that is not rebuilt: the request and size types, and
// an interstitial client that makes an ad ready on load and prints when it shows.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdSize
	{
	}
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		string adUnitId;
		bool loaded;

		public void CreateInterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			Debug.Log ("ad ready: " + adUnitId);
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void ShowInterstitial ()
		{
			Debug.Log ("full-screen ad shows: " + adUnitId);
			loaded = false;
		}

		public void DestroyInterstitial ()
		{
			loaded = false;
		}
	}
}
