using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests and shows the banner and the interstitials. Nothing is requested or shown while the player
/// has premium.
/// </summary>
public class AdsController : MonoBehaviour {
	public BannerView bannerView;
	public InterstitialAd interstitial;
	
	// The ad units of the game's ads account.
	private const string bannerUnitId = "banner";
	private const string interstitialUnitId = "interstitial";
	
	public void RequestBanner() {
		if(mLeftRightLeft.MPremium) return;
		if(bannerView != null) bannerView.Destroy();
		bannerView = new BannerView(bannerUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}
	
	public void RequestInterstitial() {
		if(mLeftRightLeft.MPremium) return;
		if(interstitial != null) interstitial.Destroy();
		interstitial = new InterstitialAd(interstitialUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
	
	public void ShowBanner() {
		if(mLeftRightLeft.MPremium) return;
		if(bannerView == null) RequestBanner();
		bannerView.Show();
	}
	
	public void HideBanner() {
		if(bannerView != null) bannerView.Hide();
	}
	
	/// <summary>
	/// Shown only once loaded; the next one is requested at once.
	/// </summary>
	public void ShowInterstitial() {
		if(mLeftRightLeft.MPremium || interstitial == null || !interstitial.IsLoaded()) return;
		interstitial.Show();
		RequestInterstitial();
	}
}
