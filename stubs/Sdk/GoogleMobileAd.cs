// Stand-in for the Stan's Assets Google Mobile Ad wrapper (GoogleMobileAd, GADBannerSize): the
// interstitial's ready state and its closed / failed-loading events. UM_AdManager drives them: it
// loads the interstitial, and a shown interstitial closes at once.
using System;
using UnityEngine;

public enum GADBannerSize { BANNER, FULL_BANNER, MEDIUM_RECTANGLE }

public static class GoogleMobileAd
{
    public static bool IsInterstitialReady { get; internal set; }

    public static event Action OnInterstitialClosed;
    public static event Action OnInterstitialFailedLoading;

    internal static void InterstitialClosed()
    {
        Debug.Log("[AdMob] interstitial closed");
        OnInterstitialClosed?.Invoke();
    }

    internal static void InterstitialFailedLoading()
    {
        Debug.Log("[AdMob] interstitial failed loading");
        OnInterstitialFailedLoading?.Invoke();
    }
}
