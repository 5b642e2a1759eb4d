using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Issue 7's scene parts, built as the Unity scenes hold them.</summary>
static class J07_Scenes
{
    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The lasting "AdMob" object: the internet check, billing (InAppManager with its offers
    /// and buttons), SetProduct with the ad objects, and the sector banner as a child.</summary>
    public static GameObject AdMob(GameObject root)
    {
        root.tag = "AdMob";
        root.AddComponent<DontDestroy>();
        root.AddComponent<CheckInternetConnection>();
        var inApp = root.AddComponent<InAppManager>();
        inApp.disabaleAds_GO = Child(root, "DisableAdsOffer");
        inApp.unlockAll_GO = Child(root, "UnlockAllOffer");
        inApp.fullVersion_GO = Child(root, "FullVersionOffer");
        inApp.disableAds_button = Child(root, "DisableAdsButton").AddComponent<Button>();
        inApp.unlockLevlesDisableAds_button = Child(root, "UnlockAllButton").AddComponent<Button>();
        inApp.fullVersion_button = Child(root, "FullVersionButton").AddComponent<Button>();
        var banner = Child(root, "Banner").AddComponent<AdMobBannerGame>();
        banner.advertCanvas = Child(root, "AdvertCanvas");
        banner.tabetAdvertCanvas = Child(root, "TabletAdvertCanvas");
        var product = root.AddComponent<SetProduct>();
        product.adCollony = Child(root, "AdColony");
        product.adMob = banner.gameObject;
        product.adCanvas = Child(root, "AdCanvas");
        return root;
    }

    /// <summary>The shop screen with its offer banners (animated by UISetActiveImage).</summary>
    public static ShowInAppScreen Shop()
    {
        var shop = new GameObject("Shop").AddComponent<ShowInAppScreen>();
        GameObject screen = shop.inAppScreen = Child(shop.gameObject, "InAppScreen");
        GameObject Animated(string name)
        {
            GameObject go = Child(screen, name);
            go.AddComponent<Image>();
            go.AddComponent<UISetActiveImage>();
            return go;
        }
        shop.bannerFullVersion_GO = Animated("FullVersionBanner");
        shop.bannerDisableAds_GO = Animated("DisableAdsBanner");
        shop.bannerUnlockAll_GO = Animated("UnlockAllBanner");
        shop.backgroundImage_GO = Animated("Background");
        shop.shopScreen_GO = Child(screen, "ShopScreen");
        shop.itemBoughtPanel = Child(screen, "ItemBought");
        shop.itemBoughtPanel.SetActive(false);
        shop.blackImage_GO = Child(shop.gameObject, "Black");
        return shop;
    }

    /// <summary>The lasting video-advert object: timer, chooser and the three providers.</summary>
    public static VideoAdsManager Adverts()
    {
        var root = new GameObject("Adverts");
        root.AddComponent<DontDestroy>();
        var video = root.AddComponent<VideoAdsManager>();
        video.advertTimer = root.AddComponent<AdvertTimer>();
        video.unityAdsManager = Child(root, "UnityAds").AddComponent<UnityAdsManager>();
        video.adMobInterstitialManager = Child(root, "AdMobInterstitial").AddComponent<AdMobInterstitialManager>();
        video.adColonyManager = Child(root, "AdColony").AddComponent<AdColonyManager>();
        return video;
    }

    /// <summary>Banners made since <paramref name="before"/> was taken (the ad stand-in keeps its
    /// banners for the whole process).</summary>
    public static UM_AdManager.Banner[] NewBanners(List<UM_AdManager.Banner> before) =>
        UM_AdManager.Banners.Values.Except(before).ToArray();

    public static void PressEscape()
    {
        Input.SetKey(KeyCode.Escape, true);
        UnityHost.Step();
        Input.SetKey(KeyCode.Escape, false);
    }
}

/// <summary>Lets WWW reach "the internet" through a proxy on this machine that answers every GET.</summary>
sealed class J07_Web : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

    public J07_Web()
    {
        listener.Start();
        Environment.SetEnvironmentVariable("UNITY_WWW_PROXY", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Task.Run(Serve);
    }

    async Task Serve()
    {
        try
        {
            while (true)
            {
                using TcpClient client = await listener.AcceptTcpClientAsync();
                NetworkStream stream = client.GetStream();
                await stream.ReadAtLeastAsync(new byte[8192], 1, false);
                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
            }
        }
        catch (Exception) { } // stopped
    }

    /// <summary>Steps frames until <paramref name="done"/> holds, giving the request real time.</summary>
    public static bool RunUntil(Func<bool> done) =>
        SpinWait.SpinUntil(() => { UnityHost.Step(); Thread.Sleep(1); return done(); }, 10000);

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_WWW_PROXY", null);
        listener.Stop();
    }
}
