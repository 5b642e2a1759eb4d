/*
 * Checks the banner advert components against UM_AdManager's record of banners. Each test builds a
 * scene with banner objects and drives them with EventManager calls and UnityHost frame steps. It
 * then compares only the banners that appeared after the test object was built, using the before
 * snapshot and NewBanners. Tests that expect a banner to be created open a LoopbackProxy first;
 * the internet test shows that without one no banner is made.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J21 banner ads through the ad stand-in.</summary>
public class J21_BannerTests : GameTest
{
    /// <summary>
    /// Snapshot of the banners registered when the test object is built. NewBanners measures
    /// against it. The internet test appends to it after each relaunch so that banners from earlier
    /// launches are never counted as new.
    /// </summary>
    readonly List<UM_AdManager.Banner> before = UM_AdManager.Banners.Values.ToList();
    /// <summary>
    /// Recomputed on every read, so each assertion sees banners created or removed up to the last
    /// frame step.
    /// </summary>
    UM_AdManager.Banner[] NewBanners => ShopAndAdvertScenes.NewBanners(before);

    /// <summary>
    /// Builds scene 21 with an AdMob object from the shared scene helper and returns its
    /// AdMobBannerGame. adMob is assigned inside the scene builder, so it is only set once
    /// StartScene has run that callback. GetComponentInChildren finds the component whether it sits
    /// on the AdMob object itself or on a child.
    /// </summary>
    AdMobBannerGame StartSector()
    {
        GameObject adMob = null;
        StartScene(21, () => adMob = ShopAndAdvertScenes.AdMob(new GameObject("AdMob")));
        return adMob.GetComponentInChildren<AdMobBannerGame>();
    }

    [Fact]
    public void GameManagerMakesTheBannerObjectOnceAndItsBannerShowsAndHidesOnRequest()
    {
        using var web = new LoopbackProxy();
        GameObject prefab = null;
        // The same builder serves scene 21 and scene 22. Because of ??= the prefab is made only
        // once, so both GameManagers point at one prefab. That lets the test check that reloading
        // does not add a second AdMob object or banner.
        void Sector()
        {
            prefab ??= ShopAndAdvertScenes.AdMob(UnityHost.CreatePrefab("AdMob"));
            new GameObject("GameManager").AddComponent<GameManager>().adMobBanner = prefab;
        }
        UnityHost.AddScene(22, "Sector", Sector);
        StartScene(21, Sector);
        // Banner creation waits on the proxy-backed connection, so frames are run until a banner
        // exists rather than for a fixed count.
        Assert.True(LoopbackProxy.RunUntil(() => NewBanners.Length > 0));
        UM_AdManager.Banner banner = NewBanners.Single();
        Assert.Equal((TextAnchor.LowerCenter, GADBannerSize.MEDIUM_RECTANGLE), (banner.Anchor, banner.Size));
        AdMobBannerGame game = GameObject.FindWithTag("AdMob").GetComponentInChildren<AdMobBannerGame>();
        // One more step settles startup: the banner must be off screen with its canvas inactive
        // until a show request arrives.
        UnityHost.Step();
        Assert.False(banner.OnScreen || game.advertCanvas.activeSelf);

        // Shows the banner, then hides it, checking after each step that the on-screen flag and
        // the advert canvas follow the request together.
        foreach (bool show in new[] { true, false })
        {
            EventManager.OnShowAdMobBanner(show);
            UnityHost.Step();
            Assert.Equal((show, show), (banner.OnScreen, game.advertCanvas.activeSelf));
        }

        // The index is announced before the load request, and one second of frames completes the
        // switch to scene 22, whose builder runs Sector again.
        EventManager.OnChangeSceneIndex(22);
        EventManager.OnLoadScene();
        UnityHost.Run(1);
        Assert.Equal(22, UnityHost.ActiveSceneIndex);
        // A single AdMob-tagged object and the unchanged single banner show that the new scene's
        // GameManager reused the existing banner object.
        Assert.Single(GameObject.FindGameObjectsWithTag("AdMob"));
        Assert.Equal(new[] { banner }, NewBanners);
        NoScriptErrors();
    }

    [Fact]
    public void SectorBannerKeepsItsCooldownRollsTheBuyPanelAndGoesForGoodOnceAdsAreDisabled()
    {
        using var web = new LoopbackProxy();
        AdMobBannerGame game = StartSector();
        game.showPanelOrHideBanner = 8; // every roll opens the panel
        // With a two-second cooldown, the request at 1.8 s is ignored and a request after a total
        // of 2.1 s shows the banner.
        game.timeToShowAdvert = 2;
        // ShopScreens records which in-app screens open. HideAdMobButton must open exactly one,
        // the disable-ads offer, because the panel roll always succeeds here.
        var offers = ShopScreens();
        Assert.True(LoopbackProxy.RunUntil(() => NewBanners.Length > 0));
        UM_AdManager.Banner banner = NewBanners.Single();

        game.HideAdMobButton();
        Assert.Equal(new[] { ShowInAppScreen.Screen.DisableAds }, offers);
        EventManager.OnShowAdMobBanner(true);
        // 1.8 s is still inside the 2 s cooldown set above, so both the banner and its canvas stay
        // hidden.
        UnityHost.Run(1.8f);
        Assert.False(banner.OnScreen || game.advertCanvas.activeSelf);
        // Another 0.3 s brings the total to 2.1 s, past the cooldown, so the next request shows
        // the banner within one step.
        UnityHost.Run(0.3f);
        EventManager.OnShowAdMobBanner(true);
        UnityHost.Step();
        Assert.True(banner.OnScreen && game.advertCanvas.activeSelf);

        // After ads are disabled, a show request must neither register a banner nor bring the
        // object back. An empty NewBanners means the earlier banner was removed, and the
        // component's own object ends up inactive.
        EventManager.OnDisableAds(true);
        EventManager.OnShowAdMobBanner(true);
        UnityHost.Run(1);
        Assert.Empty(NewBanners);
        Assert.False(game.gameObject.activeSelf || game.advertCanvas.activeSelf);
        NoScriptErrors();
    }

    [Fact]
    public void SectorBannerWaitsForInternetAndIsNeverMadeForABuyer()
    {
        // No proxy is open yet, so after a second the check must report disconnected and no banner
        // may exist.
        AdMobBannerGame game = StartSector();
        CheckInternetConnection check = game.transform.parent.GetComponent<CheckInternetConnection>();
        UnityHost.Run(1);
        // The connection check keeps an instance state and a static flag; both must agree.
        Assert.Equal(CheckInternetConnection.InternetConnection.Disconected, check.internetConnection);
        Assert.False(CheckInternetConnection.isConnected);
        Assert.Empty(NewBanners);

        // From here the check's requests reach the loopback proxy, so a renewed check can succeed.
        using var web = new LoopbackProxy();
        EventManager.OnShowAdMobBanner(true); // asks again
        Assert.True(LoopbackProxy.RunUntil(() => NewBanners.Length > 0));
        Assert.Equal(CheckInternetConnection.InternetConnection.Connected, check.internetConnection);
        Assert.True(CheckInternetConnection.isConnected);

        // Each of the three purchase ids must stop the banner on its own. Each round relaunches,
        // then adds the banners still registered to before, so only banners from the new launch
        // are counted.
        foreach (string product in new[] { InAppManager.disableAdvertString, InAppManager.fullVersionString, InAppManager.unlockLevelsAndDisableAdsString })
        {
            UM_InAppPurchaseManager.Purchased.Add(product); // the store's record of an earlier purchase
            Relaunch();
            before.AddRange(UM_AdManager.Banners.Values);
            game = StartSector();
            // Two seconds of frames give the sector time to make a banner if it would. None may
            // appear, and the component's object must be switched off.
            UnityHost.Run(2);
            Assert.Empty(NewBanners);
            Assert.False(game.gameObject.activeSelf);
        }
        NoScriptErrors();
    }

    [Fact]
    public void MenuBannerManagerCreatesShowsAndHidesItsBannerAsShowHideObjectsEnable()
    {
        AdMobBannerManager manager = null;
        GameObject show = null, hide = null;
        // Scene 3 holds a menu banner manager with three child canvases and two
        // ShowHideAdMobBanner objects. Both are left inactive so that enabling them later is what
        // triggers the show or hide.
        StartScene(3, () =>
        {
            manager = new GameObject("AdMobBannerManager").AddComponent<AdMobBannerManager>();
            manager.advertCanvas = Child("AdvertCanvas", manager);
            manager.tabetAdvertCanvas = Child("TabletAdvertCanvas", manager);
            manager.buyAdvertPanel = Child("BuyPanel", manager);
            show = new GameObject("ShowBanner");
            show.AddComponent<ShowHideAdMobBanner>().displayBanner = true;
            show.SetActive(false);
            hide = new GameObject("HideBanner");
            // This object keeps its default setting and is expected to hide the banner when
            // enabled.
            hide.AddComponent<ShowHideAdMobBanner>();
            hide.SetActive(false);
        });
        // One step is enough for the manager to create a standard BANNER-size banner, which starts
        // hidden.
        UnityHost.Step();
        UM_AdManager.Banner banner = NewBanners.Single();
        Assert.Equal(GADBannerSize.BANNER, banner.Size);
        Assert.False(banner.OnScreen);

        show.SetActive(true);
        UnityHost.Step();
        Assert.True(banner.OnScreen && manager.advertCanvas.activeSelf);
        hide.SetActive(true);
        UnityHost.Step();
        Assert.False(banner.OnScreen || manager.advertCanvas.activeSelf);

        // Opening the buy panel sets a static flag. Escape deactivates the panel at once, but the
        // flag is only cleared after the next frame step.
        manager.ShowBuyAdvertPanel();
        Assert.True(AdMobBannerManager.buyAdMobPanelOpen);
        Press(KeyCode.Escape);
        Assert.False(manager.buyAdvertPanel.activeSelf);
        UnityHost.Step();
        Assert.False(AdMobBannerManager.buyAdMobPanelOpen);
        NoScriptErrors();
    }

    [Fact]
    public void MainMenuBannerIsMadeOnlyWithTheMenuAndDestroyedWithItsObject()
    {
        MyAdMobBanner my = null;
        StartScene(2, () =>
        {
            // The scene has an object tagged MainMenu. Scene 3 below has none, and no banner is
            // made there.
            new GameObject("MainMenu") { tag = "MainMenu" };
            my = new GameObject("MyAdMobBanner").AddComponent<MyAdMobBanner>();
        });
        UnityHost.Run(0.1f);
        UM_AdManager.Banner banner = NewBanners.Single();
        Assert.Equal((TextAnchor.LowerCenter, GADBannerSize.BANNER), (banner.Anchor, banner.Size));
        Assert.False(banner.OnScreen); // hidden while the menu is up
        my.ShowMyBanner();
        Assert.True(banner.OnScreen);
        // Deactivating the object removes the banner from UM_AdManager with no frame step in
        // between.
        my.gameObject.SetActive(false);
        Assert.Empty(NewBanners);

        StartScene(3, () => new GameObject("MyAdMobBanner").AddComponent<MyAdMobBanner>());
        UnityHost.Run(0.1f);
        Assert.Empty(NewBanners);
        NoScriptErrors();
    }
}
