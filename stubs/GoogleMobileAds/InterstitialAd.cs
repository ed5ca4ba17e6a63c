// Stand-in for the Google Mobile Ads SDK's InterstitialAd (GoogleMobileAds.Api): no network, an ad loads at
// once and is used up when shown, which is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Debug.Log("Interstitial " + adUnitId + " shown");
            }
        }
    }
}
