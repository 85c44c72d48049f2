using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Found by the name "AdHelper". Each level load requests an interstitial, and a won level shows it
/// when Utils allows one.
/// </summary>
public class AdHelper : MonoBehaviour {

	public string mInterstitialUnitId;

	private InterstitialAd mInterstitial;

	public void RequestInterstitial(){
		Utils.onLevelLoaded();
		mInterstitial = new InterstitialAd(mInterstitialUnitId);
		mInterstitial.LoadAd(new AdRequest());
	}

	public void ShowInterstitial(){
		if(Utils.canShowInterstitialAds() && mInterstitial.IsLoaded()){
			mInterstitial.Show();
		}
	}
}
