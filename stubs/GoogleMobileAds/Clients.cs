// Stand-in for the Google Mobile Ads SDK's native clients: a request loads at once, and showing or
// hiding is logged as "banner shown", "banner hidden" or "interstitial shown".
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    internal class BannerClient : IGoogleMobileAdsBannerClient
    {
        private bool loaded, shown;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public void ShowBannerView()
        {
            if (loaded && !shown) Debug.Log("banner shown");
            shown = loaded;
        }

        public void HideBannerView()
        {
            if (shown) Debug.Log("banner hidden");
            shown = false;
        }

        public void DestroyBannerView()
        {
            HideBannerView();
            loaded = false;
        }
    }

    internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        private bool loaded;

        public void CreateInterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// An interstitial is shown once; the next needs a new request.
        /// </summary>
        public void ShowInterstitial()
        {
            if (loaded) Debug.Log("interstitial shown");
            loaded = false;
        }

        public void DestroyInterstitial()
        {
            loaded = false;
        }
    }
}
