using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The scene parts of J20 to J22, built as the Unity scenes hold them.</summary>
static class ShopAndAdvertScenes
{
    /// <summary>The lasting "AdMob" object: the internet check, billing (InAppManager with its offers
    /// and buttons), SetProduct with the ad objects, and the sector banner as a child.</summary>
    public static GameObject AdMob(GameObject root)
    {
        root.tag = "AdMob";
        root.AddComponent<DontDestroy>();
        root.AddComponent<CheckInternetConnection>();
        var inApp = root.AddComponent<InAppManager>();
        inApp.disabaleAds_GO = GameTest.Child("DisableAdsOffer", root);
        inApp.unlockAll_GO = GameTest.Child("UnlockAllOffer", root);
        inApp.fullVersion_GO = GameTest.Child("FullVersionOffer", root);
        inApp.disableAds_button = GameTest.Child("DisableAdsButton", root).AddComponent<Button>();
        inApp.unlockLevlesDisableAds_button = GameTest.Child("UnlockAllButton", root).AddComponent<Button>();
        inApp.fullVersion_button = GameTest.Child("FullVersionButton", root).AddComponent<Button>();
        var banner = GameTest.Child("Banner", root).AddComponent<AdMobBannerGame>();
        banner.advertCanvas = GameTest.Child("AdvertCanvas", root);
        banner.tabetAdvertCanvas = GameTest.Child("TabletAdvertCanvas", root);
        var product = root.AddComponent<SetProduct>();
        product.adCollony = GameTest.Child("AdColony", root);
        product.adMob = banner.gameObject;
        product.adCanvas = GameTest.Child("AdCanvas", root);
        return root;
    }

    /// <summary>The shop screen with its offer banners (animated by UISetActiveImage).</summary>
    public static ShowInAppScreen Shop()
    {
        var shop = new GameObject("Shop").AddComponent<ShowInAppScreen>();
        GameObject screen = shop.inAppScreen = GameTest.Child("InAppScreen", shop.gameObject);
        GameObject Animated(string name)
        {
            GameObject go = GameTest.Child(name, screen);
            go.AddComponent<Image>();
            go.AddComponent<UISetActiveImage>();
            return go;
        }
        shop.bannerFullVersion_GO = Animated("FullVersionBanner");
        shop.bannerDisableAds_GO = Animated("DisableAdsBanner");
        shop.bannerUnlockAll_GO = Animated("UnlockAllBanner");
        shop.backgroundImage_GO = Animated("Background");
        shop.shopScreen_GO = GameTest.Child("ShopScreen", screen);
        shop.itemBoughtPanel = GameTest.Child("ItemBought", screen);
        shop.itemBoughtPanel.SetActive(false);
        shop.blackImage_GO = GameTest.Child("Black", shop.gameObject);
        return shop;
    }

    /// <summary>The lasting video-advert object: timer, chooser and the three providers.</summary>
    public static VideoAdsManager Adverts()
    {
        var root = new GameObject("Adverts");
        root.AddComponent<DontDestroy>();
        var video = root.AddComponent<VideoAdsManager>();
        video.advertTimer = root.AddComponent<AdvertTimer>();
        video.unityAdsManager = GameTest.Child("UnityAds", root).AddComponent<UnityAdsManager>();
        video.adMobInterstitialManager = GameTest.Child("AdMobInterstitial", root).AddComponent<AdMobInterstitialManager>();
        video.adColonyManager = GameTest.Child("AdColony", root).AddComponent<AdColonyManager>();
        return video;
    }

    /// <summary>Banners made since <paramref name="before"/> was taken (the ad stand-in keeps its
    /// banners for the whole process).</summary>
    public static UM_AdManager.Banner[] NewBanners(List<UM_AdManager.Banner> before) =>
        UM_AdManager.Banners.Values.Except(before).ToArray();
}
