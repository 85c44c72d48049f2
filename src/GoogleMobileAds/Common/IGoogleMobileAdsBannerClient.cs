/*
 * Declares an internal banner client that creates a view from an ad unit, size and position, then
 * loads, shows, hides or destroys it.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    using AdPosition = GoogleMobileAds.Api.AdPosition;

    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
