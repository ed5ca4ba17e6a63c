/*
 * Shows one configured banner when started and hides it on disable, building AdMobStatic's banner
 * array on demand if it does not exist yet.
 */
using UnityEngine;

public class AdMobShowBanner : MonoBehaviour
{
    [HideInInspector]
    public GameObject SETUP;
    /// <summary>
    /// Indexes AdMobSetup.Banners and must be within its length.
    /// </summary>
    public int BannerNumber = 0;

    // Use this for initialization
    void Start()
    {
        if (SETUP.GetComponent<AdMobSetup>().AdMobEnabled)
        {
            if (AdMobStatic.BannerViews != null)
            {
                if (AdMobStatic.BannerViews[BannerNumber] != null)
                {
                    AdMobStatic.BannerViews[BannerNumber].Show();
                }
                else
                {
                    // RequestBanner ends by hiding the new banner, so the Show call after it is
                    // what makes the banner visible.
                    AdMobStatic.RequestBanner(BannerNumber);
                    AdMobStatic.BannerViews[BannerNumber].Show();
                }
            }
            else
            {
                AdMobStatic.Banners = SETUP.GetComponent<AdMobSetup>().Banners;
                AdMobStatic.BannerViews = new GoogleMobileAds.Api.BannerView[AdMobStatic.Banners.Length];
                AdMobStatic.RequestBanner(BannerNumber);
                AdMobStatic.BannerViews[BannerNumber].Show();
            }
        }
    }

    void OnDisable()
    {
        if (SETUP.GetComponent<AdMobSetup>().AdMobEnabled && AdMobStatic.BannerViews != null && AdMobStatic.BannerViews[BannerNumber] != null)
        {
            // Hiding keeps the banner object, so a later Start can show it without a new request.
            AdMobStatic.BannerViews[BannerNumber].Hide();
        }
    }
}
