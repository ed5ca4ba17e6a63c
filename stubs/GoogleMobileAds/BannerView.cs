// Stand-in for the Google Mobile Ads SDK's BannerView (GoogleMobileAds.Api): no network, an ad loads at once
// and showing, hiding or destroying it is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdPosition position;
        private bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public void Show()
        {
            if (loaded)
            {
                Debug.Log("Banner " + adUnitId + " shown at " + position);
            }
        }

        public void Hide()
        {
            if (loaded)
            {
                Debug.Log("Banner " + adUnitId + " hidden");
            }
        }

        public void Destroy()
        {
            loaded = false;
            Debug.Log("Banner " + adUnitId + " destroyed");
        }
    }
}
