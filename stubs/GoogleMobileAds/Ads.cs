// Stand-in for the Google Mobile Ads plugin: AdSize, InterstitialAd, and AdServiceClient, a plain
// ad service in place of the real one: a load succeeds at once, and showing logs one line and
// clears the loaded state. No ad is fetched or shown.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class InterstitialAd
	{
		private IGoogleMobileAdsInterstitialClient mClient = new AdServiceClient();

		public InterstitialAd(string adUnitId)
		{
			mClient.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request)
		{
			mClient.LoadAd(request);
		}

		public bool IsLoaded()
		{
			return mClient.IsLoaded();
		}

		public void Show()
		{
			mClient.ShowInterstitial();
		}
	}
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	internal class AdServiceClient : IGoogleMobileAdsInterstitialClient
	{
		private string mAdUnitId;
		private bool mIsLoaded;

		public void CreateInterstitialAd(string adUnitId)
		{
			mAdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			mIsLoaded = true;
		}

		public bool IsLoaded()
		{
			return mIsLoaded;
		}

		public void ShowInterstitial()
		{
			UnityEngine.Debug.Log("interstitial " + mAdUnitId + " shown");
			mIsLoaded = false;
		}

		public void DestroyInterstitial()
		{
			mIsLoaded = false;
		}
	}
}
