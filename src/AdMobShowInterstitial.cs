/*
 * Shows one configured interstitial, triggered by AutoStart in Start, by a matching number
 * broadcast through AdMobEvents, by AdMobStatic.ShowInterstitial finding it in its registry, or by
 * a direct call. Each attempt first checks AdMobEnabled, then creates the shared arrays or the ad
 * slot if they are missing, in which case it only starts a load and shows nothing.
 * ShowInterstitialInThisTime then decides from Repeat and a per-slot countdown whether this
 * attempt is the ad's turn; a shown ad is replaced by a freshly requested one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobShowInterstitial : MonoBehaviour
{
    [HideInInspector]
    public GameObject SETUP;
    public int InterstitialNumber = 0;
    public bool AutoStart;

    void OnEnable()
    {
        AdMobEvents.OnInterstitialCallEvent += CheckForIdMatch;
        // Registering here lets AdMobStatic.ShowInterstitial find this component again after
        // OnDisable took it out. Dictionary.Add throws if two live components share a number.
        AdMobStatic.CurrentInterstitials.Add(InterstitialNumber, gameObject);
    }

    void OnDisable()
    {
        // Leaving the static event subscribed would keep calling this component after it is
        // disabled.
        AdMobEvents.OnInterstitialCallEvent -= CheckForIdMatch;
        AdMobStatic.CurrentInterstitials.Remove(InterstitialNumber);
    }

    void CheckForIdMatch(int interstitialId)
    {
        if (InterstitialNumber == interstitialId)
        {
            ShowInterstitial();
        }
    }

    void Start()
    {
        if (SETUP.GetComponent<AdMobSetup>().AdMobEnabled)
        {
            if (AutoStart)
            {
                ShowInterstitial();
            }
        }
    }

    public void ShowInterstitial()
    {
        if (SETUP.GetComponent<AdMobSetup>().AdMobEnabled)
        {
            if (AdMobStatic.InterstitialAds != null)
            {
                if (AdMobStatic.InterstitialAds[InterstitialNumber] != null)
                {
                    if (ShowInterstitialInThisTime())
                    {
                        if (AdMobStatic.InterstitialAds[InterstitialNumber].IsLoaded())
                        {
                            AdMobStatic.InterstitialAds[InterstitialNumber].Show();
                            // Repeat -1 is used up only by an ad that was shown: -2 makes every
                            // later call return false.
                            if (AdMobStatic.Interstitials[InterstitialNumber].Repeat == -1)
                            {
                                AdMobStatic.Interstitials[InterstitialNumber].Repeat = -2;
                            }
                            AdMobStatic.RequestInterstitial(InterstitialNumber);
                        }
                        else
                        {
                            // The countdown just moved from Repeat to Repeat - 1, so this was the
                            // showing turn; putting it back to Repeat lets the next call try again
                            // instead of waiting a full cycle. With Repeat 3, a turn lost to an
                            // unloaded ad is retried on the very next call.
                            if (AdMobStatic.InterstitialShowFrequences[InterstitialNumber] == (AdMobStatic.Interstitials[InterstitialNumber].Repeat - 1))
                            {
                                AdMobStatic.InterstitialShowFrequences[InterstitialNumber] = AdMobStatic.Interstitials[InterstitialNumber].Repeat;
                            }
                        }
                    }
                }
                else
                {
                    // A missing slot only starts loading; this call shows nothing.
                    AdMobStatic.RequestInterstitial(InterstitialNumber);
                }
            }
            else
            {
                AdMobStatic.Interstitials = SETUP.GetComponent<AdMobSetup>().Interstitials;
                AdMobStatic.InterstitialAds = new GoogleMobileAds.Api.InterstitialAd[AdMobStatic.Interstitials.Length];
                AdMobStatic.InterstitialShowFrequences = new int[AdMobStatic.Interstitials.Length];
                // This call only starts the load; the ad can show on a later call.
                AdMobStatic.InterstitialShowFrequences[InterstitialNumber] = AdMobStatic.Interstitials[InterstitialNumber].Repeat;
                AdMobStatic.RequestInterstitial(InterstitialNumber);
            }
        }
    }

    bool ShowInterstitialInThisTime()
    {
        bool showInterstitialOutsideOfTime = false;
        // Repeat -2 or lower matches no branch, returns false and leaves the counter untouched.
        if (AdMobStatic.Interstitials[InterstitialNumber].Repeat == -1)
        {
            showInterstitialOutsideOfTime = true;
        }
        else if (AdMobStatic.Interstitials[InterstitialNumber].Repeat == 0)
        {
            showInterstitialOutsideOfTime = true;
        }
        else if (AdMobStatic.Interstitials[InterstitialNumber].Repeat > 0)
        {
            // Example with Repeat 3 and the counter at 3: calls 1, 4 and 7 return true, as the
            // counter runs 3, 2, 1 and wraps back to 3.
            if (AdMobStatic.InterstitialShowFrequences[InterstitialNumber] == AdMobStatic.Interstitials[InterstitialNumber].Repeat)
            {
                showInterstitialOutsideOfTime = true;
            }
            else
            {
                showInterstitialOutsideOfTime = false;
            }
            // The counter counts down each call and wraps back to Repeat, shown or not.
            AdMobStatic.InterstitialShowFrequences[InterstitialNumber]--;
            if (AdMobStatic.InterstitialShowFrequences[InterstitialNumber] <= 0)
            {
                AdMobStatic.InterstitialShowFrequences[InterstitialNumber] = AdMobStatic.Interstitials[InterstitialNumber].Repeat;
            }
        }
        return showInterstitialOutsideOfTime;
    }
}
