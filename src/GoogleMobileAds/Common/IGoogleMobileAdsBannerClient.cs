/*
 * Internal contract for a banner ad backend: create it for an ad unit at a size and position, load
 * a request, show or hide it, and destroy it.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds;
    using GoogleMobileAds.Api;

    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
