/*
 * Static broadcast of an interstitial number: every enabled AdMobShowInterstitial listens and
 * shows its ad when the number matches its own.
 */
using UnityEngine;

public static class AdMobEvents
{
    public static event InterstitialCall OnInterstitialCallEvent;

    public delegate void InterstitialCall(int interstitialId);

    public static void CallInterstitial(int interstitialId)
    {
        if (OnInterstitialCallEvent != null)
        {
            OnInterstitialCallEvent(interstitialId);
        }
    }
}
