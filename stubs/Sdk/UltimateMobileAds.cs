// Stand-in for the Stan's Assets Ultimate Mobile ad manager (UM_AdManager). Banners get ids 1, 2, ...
// and are loaded and on screen once created, as a banner shows itself when it loads. An interstitial
// loads only after Init (before it, loading fails); showing a loaded one counts it and closes it at
// once, which raises GoogleMobileAd.OnInterstitialClosed.
using System.Collections.Generic;
using UnityEngine;

public static class UM_AdManager
{
    public sealed class Banner
    {
        public TextAnchor Anchor { get; internal set; }
        public GADBannerSize Size { get; internal set; }
        public bool OnScreen { get; internal set; }
    }

    static readonly Dictionary<int, Banner> banners = new Dictionary<int, Banner>();
    static int lastBannerId;

    public static bool IsInited { get; private set; }
    /// <summary>Live banners by id; a destroyed banner is gone from here.</summary>
    public static IReadOnlyDictionary<int, Banner> Banners => banners;
    public static int InterstitialsShown { get; private set; }

    public static void Init()
    {
        IsInited = true;
        Debug.Log("[Ads] init");
    }

    public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        int id = ++lastBannerId;
        banners[id] = new Banner { Anchor = anchor, Size = size, OnScreen = true };
        Debug.Log("[Ads] banner " + id + " created " + size + " at " + anchor);
        return id;
    }

    public static bool IsBannerLoaded(int id) => banners.ContainsKey(id);

    public static bool IsBannerOnScreen(int id) => banners.TryGetValue(id, out Banner b) && b.OnScreen;

    public static void ShowBanner(int id) => SetOnScreen(id, true);

    public static void HideBanner(int id) => SetOnScreen(id, false);

    static void SetOnScreen(int id, bool onScreen)
    {
        if (!banners.TryGetValue(id, out Banner b)) return;
        b.OnScreen = onScreen;
        Debug.Log("[Ads] banner " + id + (onScreen ? " shown" : " hidden"));
    }

    public static void RefreshBanner(int id)
    {
        if (!banners.TryGetValue(id, out Banner b)) return;
        Debug.Log("[Ads] banner " + id + " refreshed");
    }

    public static void DestroyBanner(int id)
    {
        if (banners.Remove(id)) Debug.Log("[Ads] banner " + id + " destroyed");
    }

    public static void LoadInterstitialAd()
    {
        if (!IsInited)
        {
            GoogleMobileAd.InterstitialFailedLoading();
            return;
        }
        GoogleMobileAd.IsInterstitialReady = true;
        Debug.Log("[Ads] interstitial loaded");
    }

    public static void ShowInterstitialAd()
    {
        if (!GoogleMobileAd.IsInterstitialReady) return;
        GoogleMobileAd.IsInterstitialReady = false;
        InterstitialsShown++;
        Debug.Log("[Ads] interstitial shown");
        GoogleMobileAd.InterstitialClosed();
    }

    /// <summary>The stand-in keeps no per-ad callbacks of its own, so a reset is only logged.</summary>
    public static void ResetActions()
    {
        Debug.Log("[Ads] actions reset");
    }
}
