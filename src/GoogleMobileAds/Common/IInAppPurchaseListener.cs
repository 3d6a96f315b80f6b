/*
 * Internal hooks that raise a finished purchase and ask whether a product SKU counts as a valid
 * purchase.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds;
    using GoogleMobileAds.Api;

    internal interface IInAppPurchaseListener
    {
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool FireIsValidPurchase(string sku);
    }
}
