/*
 * Process-wide ad state shared by the ad components: configuration arrays, the created ad objects
 * and countdowns, all indexed by configuration position, plus a registry of enabled interstitial
 * components. Its request methods replace the ad in a slot with a newly created one that starts
 * loading, and the arrays must be assigned before they are called.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMobStatic : MonoBehaviour
{
    public static CachedInterstitial[] Interstitials;
    public static CachedBanner[] Banners;
    public static InterstitialAd[] InterstitialAds;
    public static BannerView[] BannerViews;
    public static int[] InterstitialShowFrequences;
    /// <summary>
    /// Keyed by InterstitialNumber; AdMobShowInterstitial adds itself on enable and removes itself
    /// on disable.
    /// </summary>
    public static Dictionary<int, GameObject> CurrentInterstitials = new Dictionary<int, GameObject>();

    public static void RequestInterstitial(int InterstitialNumber)
    {
        // Only the Android unit id is read, whatever the platform.
        string adUnitId = Interstitials[InterstitialNumber].AndroidInterstitial;

        // Create an interstitial.
        InterstitialAds[InterstitialNumber] = new InterstitialAd(adUnitId);

        // Load the interstitial with the request.
        InterstitialAds[InterstitialNumber].LoadAd(createAdRequest());
    }

    public static void RequestBanner(int BannerViewNumber)
    {
        string adUnitId = Banners[BannerViewNumber].AndroidBanner;
        AdSize adSize = AdSize.Banner;

        if (Banners[BannerViewNumber].AdSize == BannerSizes.Banner)
        {
            adSize = AdSize.Banner;
        }
        if (Banners[BannerViewNumber].AdSize == BannerSizes.SmartBanner)
        {
            adSize = AdSize.SmartBanner;
        }

        // Destroy the banner this slot held, then create the new one at its configured position.
        if (BannerViews[BannerViewNumber] != null)
        {
            BannerViews[BannerViewNumber].Destroy();
        }
        BannerViews[BannerViewNumber] = new BannerView(adUnitId, adSize, Banners[BannerViewNumber].BannerPosition);

        // Load the banner with the request.
        BannerViews[BannerViewNumber].LoadAd(createAdRequest());

        // New banners start hidden; AdMobShowBanner makes them visible with Show.
        BannerViews[BannerViewNumber].Hide();
    }

    public static AdRequest createAdRequest()
    {
        // Every request carries the keyword game and is not tagged for child-directed treatment.
        return new AdRequest.Builder()
                .AddKeyword("game")
                .TagForChildDirectedTreatment(false)
                .Build();
    }

    public static void ShowInterstitial(int InterstitialNumber)
    {
        // A number with no enabled component is ignored.
        if (CurrentInterstitials.ContainsKey(InterstitialNumber))
        {
            CurrentInterstitials[InterstitialNumber].GetComponent<AdMobShowInterstitial>().ShowInterstitial();
        }
    }
}
