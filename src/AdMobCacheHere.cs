/*
 * Decides at startup whether ads run and, if so, creates and preloads the configured banners and
 * interstitials into AdMobStatic's shared arrays. Start either uses AdMobSetup.AdMobEnabled as it
 * stands or, when useXmlData is set, downloads a promo XML through GetPromoXML and lets its answer
 * replace that flag before initializing. GetPromoXML looks up this app's bundle in the file and
 * answers false only when its entry is dated in the future or marked inactive; a missing entry
 * means ads are shown.
 */
using UnityEngine;
using System.Collections;

public class AdMobCacheHere : MonoBehaviour
{
    [HideInInspector]
    public GameObject SETUP;
    int InterstitialCount;
    int BannersCount;

    #region Ad Mob Enabled

    [TextArea(2, 10)]
    public string phpUrl = "http://crosspromo.example/adcontrol.php";
    public string debugBundle = "com.example.testbundle4";

    void Start()
    {
        GetPromoXML XML = new GetPromoXML(phpUrl, debugBundle);

        // With useXmlData on, the downloaded answer replaces AdMobEnabled; until the download
        // completes, AdMobEnabled keeps its Inspector value, which AdMobShowBanner and
        // AdMobShowInterstitial read in their own Start.
        if (SETUP.GetComponent<AdMobSetup>().useXmlData)
        {
            StartCoroutine(XML.GetAdMobState((bool isEnabled) =>
            {
                SETUP.GetComponent<AdMobSetup>().AdMobEnabled = isEnabled;
                if (isEnabled)
                {
                    InitializeAdMob();
                }
            }));
        }
        else if (SETUP.GetComponent<AdMobSetup>().AdMobEnabled)
        {
            InitializeAdMob();
        }
    }

    void InitializeAdMob()
    {
        Debug.Log("Initializing AdMob!");

        // ReadSetup must come first, because both cache methods size and read the AdMobStatic
        // arrays it assigns.
        ReadSetup();
        CacheBanners();
        CacheInterstitials();
    }

    void ReadSetup()
    {
        // The static fields point at the same arrays as the component, so AdMobShowInterstitial
        // setting Repeat to -2 changes the CachedInterstitial objects the component holds.
        AdMobStatic.Banners = SETUP.GetComponent<AdMobSetup>().Banners;
        AdMobStatic.Interstitials = SETUP.GetComponent<AdMobSetup>().Interstitials;
    }

    void CacheInterstitials()
    {
        // Arrays are allocated only when absent, so ads requested earlier keep their slots; slot i
        // always belongs to configuration entry i.
        if (AdMobStatic.InterstitialAds == null)
        {
            AdMobStatic.InterstitialAds = new GoogleMobileAds.Api.InterstitialAd[AdMobStatic.Interstitials.Length];
            AdMobStatic.InterstitialShowFrequences = new int[AdMobStatic.Interstitials.Length];
        }

        int InterstitialCount = 0;
        foreach (CachedInterstitial Interstitial in AdMobStatic.Interstitials)
        {
            // Every counter restarts at Repeat, the value ShowInterstitialInThisTime treats as
            // this ad's turn.
            AdMobStatic.InterstitialShowFrequences[InterstitialCount] = AdMobStatic.Interstitials[InterstitialCount].Repeat;
            if (Interstitial.Precache)
            {
                AdMobStatic.RequestInterstitial(InterstitialCount);
            }
            InterstitialCount++;
        }
    }

    void CacheBanners()
    {
        if (AdMobStatic.BannerViews == null)
        {
            AdMobStatic.BannerViews = new GoogleMobileAds.Api.BannerView[AdMobStatic.Banners.Length];
        }

        int BannersCount = 0;
        foreach (CachedBanner Banner in AdMobStatic.Banners)
        {
            if (Banner.Precache)
            {
                AdMobStatic.RequestBanner(BannersCount);
            }
            BannersCount++;
        }
    }
    #endregion
}

public class GetPromoXML
{
    string phpUrl;
    string bundle;

    public GetPromoXML(string phpUrl, string debugBundle)
    {
        this.phpUrl = phpUrl;
        bundle = Application.bundleIdentifier;
    }

    public IEnumerator GetAdMobState(System.Action<bool> callback)
    {
        // The request carries the app's bundle identifier and always asks for the Android
        // platform.
        string queryXmlUrl = phpUrl + "?bundle=" + bundle + "&platform=";
        queryXmlUrl += "Android";
        WWW XmlFile = new WWW(queryXmlUrl);
        yield return XmlFile;

        System.Xml.XmlDocument Xml = new System.Xml.XmlDocument();
        // With no resolver, LoadXml fetches no external DTDs or entities.
        Xml.XmlResolver = null;
        try
        {
            Xml.LoadXml(XmlFile.text);
            callback(ShowAds(Xml));
        }
        catch (System.Exception Exception)
        {
            Debug.Log(Exception.Message);
            // A file that can't be read or an entry that can't be parsed falls back to showing ads.
            callback(true);
            //XML loading failed
        }
    }

    bool ShowAds(System.Xml.XmlDocument Xml)
    {
        Debug.Log(Xml.LastChild.ChildNodes.Count);

        string platformName = "Android";

        // The first entry whose name and platform both match decides; later entries are not
        // checked.
        foreach (System.Xml.XmlNode node in Xml.LastChild.ChildNodes)
        {
            if (node.Attributes["name"].Value.Equals(bundle) && node.Attributes["platform"].Value.Equals(platformName))
            {
                Debug.Log("Found app bundle in promo file!");

                System.DateTime AdMobDate = System.Convert.ToDateTime(node.Attributes["showafterdate"].Value, System.Globalization.CultureInfo.InvariantCulture);
                // Only the day counts: ads stay off until local midnight at the start of the
                // showafterdate day, then the active flag decides.
                AdMobDate = AdMobDate.Date;
                int AdMobTime = System.DateTime.Compare(System.DateTime.Now, AdMobDate);
                if (AdMobTime < 0)
                {
                    Debug.Log("AdMob time\n-Dont show yet");
                    return false;
                }
                else
                {
                    Debug.Log("AdMob time\n-Show AdMob");
                }

                // Only the exact value "0" disables ads; any other value keeps them on.
                if (node.Attributes["active"].Value.Equals("0"))
                {
                    Debug.Log("AdMob state:\n-Disabled");
                    return false;
                }
                else
                {
                    Debug.Log("AdMob state:\n-Enabled");
                }

                Debug.Log("All tests complete:\n-AdMob should be visible");
                return true;
            }
        }

        Debug.Log("App bundle not found in promo file!\n-Showing AdMob");
        return true;
    }
}
