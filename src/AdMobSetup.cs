/*
 * Inspector settings the ad components read through their SETUP reference: the enable flag and
 * per-slot banner and interstitial configuration.
 */
using UnityEngine;

class AdMobSetup : MonoBehaviour
{
    [Header("Overwrites Ad Mob Enabled")]
    public bool useXmlData = false;

    public bool AdMobEnabled;
    public CachedInterstitial[] Interstitials;
    public CachedBanner[] Banners;
}

[System.Serializable]
public class CachedInterstitial
{
    /// <summary>
    /// Repeat 0 shows on every call, n above 0 on every nth call, -1 until the ad is first shown,
    /// any other negative value never.
    /// </summary>
    public int Repeat;
    public bool Precache = true;
    public string AndroidInterstitial = string.Empty;
    public string iOSInterstitial = string.Empty;
}

[System.Serializable]
public class CachedBanner
{
    public GoogleMobileAds.Api.AdPosition BannerPosition;
    public BannerSizes AdSize;
    public bool Precache = true;
    public string AndroidBanner = string.Empty;
    public string iOSBanner = string.Empty;
}
