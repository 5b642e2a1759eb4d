/*
 * Checks in-app purchases in the main menu. A store that does not answer paid leaves every ad,
 * offer and button on and the levels locked. Each paid answer turns the ads off, hides the bought
 * offers and changes the level locks, and these only come back after a restart once the store
 * answers again. Launch builds the ad object and the shop, keeps their components in fields and
 * runs 0.1 s; Ads, Offers, Buttons and Locks read the state the asserts compare.
 */
using System;
using System.Linq;
using SA.Analytics.Google;
using UnityEngine;
using Xunit;
using State = InAppManager.InAppState;

/// <summary>J20 in-app purchases through the billing stand-in.</summary>
public class J20_InAppTests : GameTest
{
    InAppManager inApp;
    SetProduct product;
    ShowInAppScreen shop;

    void Launch()
    {
        GameObject adMob = null;
        StartScene(2, () => { adMob = ShopAndAdvertScenes.AdMob(new GameObject("AdMob")); shop = ShopAndAdvertScenes.Shop(); });
        inApp = adMob.GetComponent<InAppManager>();
        product = adMob.GetComponent<SetProduct>();
        UnityHost.Run(0.1f);
    }

    bool[] Ads => new[] { product.adCollony.activeSelf, product.adMob.activeSelf, product.adCanvas.activeSelf };
    bool[] Offers => new[] { inApp.disabaleAds_GO.activeSelf, inApp.unlockAll_GO.activeSelf, inApp.fullVersion_GO.activeSelf };
    bool[] Buttons => new[] { inApp.disableAds_button.interactable, inApp.unlockLevlesDisableAds_button.interactable, inApp.fullVersion_button.interactable };
    /// <summary>
    /// Counts analytics hits in the "Shop" category with the given action.
    /// </summary>
    static int Hits(string action) => Manager.Client.Hits.Count(h => h.Category == "Shop" && h.Action == action);
    /// <summary>
    /// What PayToContinue_CompareBuildIndex gives for build 8, and the all-levels flag; (true,
    /// false) is the state with nothing bought.
    /// </summary>
    static (bool sector7Paid, bool all) Locks() =>
        (LockedLevels.Instance.PayToContinue_CompareBuildIndex(8), LockedLevels.Instance.AllLevelsUnlocked);

    [Fact]
    public void UnpaidStoreUnlocksNothingKeepsTheAdsOnAndFailsEachPurchase()
    {
        // sector 07 opened by progress, and purchase flags that no store answer backs
        PlayerPrefs.SetString("LockedLevels", "{\"unlockedBuildIndex\":8,\"allLevelsUnlocked\":true,\"fullVersion\":true}");
        PlayerPrefs.Save();
        Relaunch();
        // The saved purchase flags are not honoured: the locks are those of nothing bought, while
        // the progress keeps build 8 unlocked.
        Assert.Equal((true, false), Locks());
        Launch();
        Assert.True(InAppManager.isConnected);
        Assert.Equal(State.NothnigBought, inApp.inAppPurchaseState);
        Assert.Equal((true, false), Locks());
        // Failure hits from before are counted, so only the three purchases below are compared.
        int failed = Hits("Purchase failed");

        EventManager.OnBuyDisableAds();
        EventManager.OnBuyUnlockAllLevels();
        inApp.Buy_FullVersion();
        UnityHost.Step();

        // One failure hit per purchase, nothing recorded as purchased, no bought panel, and every
        // ad, offer and button still on.
        Assert.Equal(failed + 3, Hits("Purchase failed"));
        Assert.Empty(UM_InAppPurchaseManager.Purchased);
        Assert.False(shop.itemBoughtPanel.activeSelf);
        Assert.Equal(State.NothnigBought, inApp.inAppPurchaseState);
        Assert.All(Ads.Concat(Offers).Concat(Buttons), Assert.True);
        Assert.Equal(((true, false), 8), (Locks(), LockedLevels.Instance.LockedLevelBuildIndex));
        NoScriptErrors();
    }

    [Fact]
    public void PaidStoreMakesEachProductTakeEffectAndKeepsItAfterARestart()
    {
        Launch();
        // Purchases in order, each expected state including the earlier ones: ads off, then full
        // version, then unlock-all, which hides every offer.
        var purchases = new (Action buy, State state, bool[] offers, bool[] buttons, (bool, bool) locks)[]
        {
            (EventManager.OnBuyDisableAds, State.DisableAds, new[] { false, true, true }, new[] { false, true, true }, (true, false)),
            (() => inApp.Buy_FullVersion(), State.FullVersion, new[] { false, true, false }, new[] { false, true, false }, (false, false)),
            (EventManager.OnBuyUnlockAllLevels, State.BoughtAll, new[] { false, false, false }, new[] { false, false, false }, (false, true)),
        };
        foreach (var p in purchases)
        {
            // Set before each buy so the store answers that purchase as paid.
            UM_InAppPurchaseManager.AnswersPaid = true;
            p.buy();
            UnityHost.Step();
            Assert.True(shop.itemBoughtPanel.activeSelf);
            // Checks twice: right after buying, and again after a relaunch and launch, when the
            // store has answered again and the purchase is restored.
            for (int run = 0; run < 2; run++)
            {
                Assert.Equal(p.state, inApp.inAppPurchaseState);
                Assert.Equal(new[] { false, false, false }, Ads);
                Assert.Equal(p.offers, Offers);
                Assert.Equal(p.buttons, Buttons);
                Assert.Equal(p.locks, Locks());
                NoScriptErrors();
                Relaunch();
                Assert.Equal((true, false), Locks()); // nothing is paid for before the store answers again
                Launch();
            }
        }
    }

    [Fact]
    public void ShopOpensTheBannerOfEachScreenAndClosesItByEventCancelOrButton()
    {
        Launch();
        // Each shop screen with the one object that should be active while it is open.
        var screens = new[]
        {
            (ShowInAppScreen.Screen.FullVersion, shop.bannerFullVersion_GO),
            (ShowInAppScreen.Screen.DisableAds, shop.bannerDisableAds_GO),
            (ShowInAppScreen.Screen.UnlockAll, shop.bannerUnlockAll_GO),
            (ShowInAppScreen.Screen.ShopScreen, shop.shopScreen_GO),
        };
        // Three ways to close, used in turn: screen i uses close i % 3, so the fourth screen
        // closes by event again.
        var closes = new Action<ShowInAppScreen.Screen>[]
        {
            s => EventManager.OnShopingMenu(false, s), s => Press(KeyCode.Escape), s => shop.HideScreen(),
        };
        for (int i = 0; i < screens.Length; i++)
        {
            var (screen, view) = screens[i];
            EventManager.OnShopingMenu(true, screen);
            UnityHost.Step();
            Assert.True(shop.inAppScreen.activeSelf && ShowInAppScreen.buyMenuOpen && shop.backgroundImage_GO.activeSelf);
            Assert.Equal(new[] { view }, screens.Select(s => s.Item2).Where(go => go.activeSelf));
            closes[i % closes.Length](screen);
            // 1.2 s for the closing to finish before everything is checked hidden.
            UnityHost.Run(1.2f);
            Assert.False(shop.inAppScreen.activeSelf || ShowInAppScreen.buyMenuOpen || view.activeSelf);
        }
        NoScriptErrors();
    }
}
