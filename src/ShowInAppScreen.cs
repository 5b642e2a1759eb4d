/*
 * Shows and hides the shop overlay: one of three animated banners or the plain shop screen, chosen
 * by the Screen value from EventManager.onShopingMenu, over an animated background. Showing sends
 * an analytics event and calls PlayAnimation(false). Hiding calls PlayAnimation(true), deactivates
 * the banner after its AnimationTime and closes the overlay after 1.1 seconds, all timed in
 * unscaled time. Billing purchase results open a bought panel on success and send an analytics
 * event either way.
 */
using UnityEngine;
using System.Collections;
using SA.Analytics.Google;

public class ShowInAppScreen : MonoBehaviour
{
    public enum Screen { FullVersion, DisableAds, UnlockAll, ShopScreen }
    public GameObject inAppScreen;
    public GameObject itemBoughtPanel;
    public GameObject bannerFullVersion_GO;
    public GameObject bannerDisableAds_GO;
    public GameObject bannerUnlockAll_GO;
    public GameObject shopScreen_GO;
    public GameObject backgroundImage_GO;
    public GameObject blackImage_GO;
    /// <summary>
    /// Static flag that Update reads, so the Cancel button closes the overlay only while it is
    /// open.
    /// </summary>
    public static bool buyMenuOpen;

    IAnimatedUI bannerFullVersion;
    IAnimatedUI bannerDisableAds;
    IAnimatedUI bannerUnlockAll;
    IAnimatedUI backgroundImage;
    /// <summary>
    /// The last screen requested; HideScreen uses it to pick which banner to animate out.
    /// </summary>
    Screen screen;

    #region Awake/OnEnable/OnDisable
    void OnEnable()
    {
        EventManager.onShopingMenu += OnShoppingMenu;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFinished;
    }

    void OnDisable()
    {
        EventManager.onShopingMenu -= OnShoppingMenu;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFinished;
    }

    /// <summary>
    /// The black image is on from Awake until Start's first frame passes, covering the UI while
    /// everything else is switched off.
    /// </summary>
    void Awake()
    {
        blackImage_GO.SetActive(true);
        buyMenuOpen = false;
        bannerFullVersion = bannerFullVersion_GO.GetComponent<IAnimatedUI>();
        backgroundImage = backgroundImage_GO.GetComponent<IAnimatedUI>();
        bannerDisableAds = bannerDisableAds_GO.GetComponent<IAnimatedUI>();
        bannerUnlockAll = bannerUnlockAll_GO.GetComponent<IAnimatedUI>();
        screen = Screen.ShopScreen;
    }

    /// <summary>
    /// Deactivation waits one frame, so objects active in the scene get their first frame before
    /// being hidden.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;
        backgroundImage_GO.SetActive(false);
        bannerFullVersion_GO.SetActive(false);
        bannerDisableAds_GO.SetActive(false);
        bannerUnlockAll_GO.SetActive(false);
        shopScreen_GO.SetActive(false);
        blackImage_GO.SetActive(false);
    }
    #endregion

    void Update()
    {
        if (Input.GetButtonDown("Cancel")) {
            if (buyMenuOpen) {
                HideScreen();
            }
        }

    }

    /// <summary>
    /// Stores the screen even when closing, so a close event with a different screen hides that
    /// screen's banner rather than the one shown.
    /// </summary>
    void OnShoppingMenu(bool open, Screen screen)
    {
        this.screen = screen;
        if (open) {
            ShowScreen();
        } else {
            HideScreen();
        }
    }

    /// <summary>
    /// Makes sure the overlay root is active, then enables only the requested panel; the background
    /// is shown for every screen.
    /// </summary>
    void ShowScreen()
    {
        buyMenuOpen = true;
        if (!inAppScreen.activeSelf) {
            inAppScreen.SetActive(true);
        }
        switch (screen) {
            case Screen.FullVersion:
                Manager.Client.SendEventHit("Shop", "Show Full version banner",
                    MainGameInfo.levelName, 0, true);
                bannerFullVersion_GO.SetActive(true);
                bannerFullVersion.PlayAnimation(false);
                break;
            case Screen.DisableAds:
                Manager.Client.SendEventHit("Shop", "Show disable Ads banner",
                    MainGameInfo.levelName, 0, true);
                bannerDisableAds_GO.SetActive(true);
                bannerDisableAds.PlayAnimation(false);
                break;
            case Screen.UnlockAll:
                Manager.Client.SendEventHit("Shop", "Show Unlock All banner",
                    MainGameInfo.levelName, 0, true);
                bannerUnlockAll_GO.SetActive(true);
                bannerUnlockAll.PlayAnimation(false);
                break;
            case Screen.ShopScreen:
                Manager.Client.SendEventHit("Shop", "Show Shop screen",
                    MainGameInfo.levelName, 0, true);
                shopScreen_GO.SetActive(true);
                break;
        }

        backgroundImage_GO.SetActive(true);
        backgroundImage.PlayAnimation(false);
    }

    void Hide()
    {
        if (inAppScreen.activeSelf) {
            inAppScreen.SetActive(false);
        }
        if (itemBoughtPanel.activeSelf) {
            itemBoughtPanel.SetActive(false);
        }
        buyMenuOpen = false;
    }

    /// <summary>
    /// The shop screen closes at once, while banners first animate and are turned off after
    /// AnimationTime. Either way, Hide removes the overlay root 1.1 seconds later.
    /// </summary>
    public void HideScreen()
    {
        switch (screen) {
            case Screen.FullVersion:
                DisableOnAnimationEnd(bannerFullVersion_GO, bannerFullVersion.AnimationTime);
                bannerFullVersion.PlayAnimation(true);
                break;
            case Screen.DisableAds:
                DisableOnAnimationEnd(bannerDisableAds_GO, bannerDisableAds.AnimationTime);
                bannerDisableAds.PlayAnimation(true);
                break;
            case Screen.UnlockAll:
                DisableOnAnimationEnd(bannerUnlockAll_GO, bannerUnlockAll.AnimationTime);
                bannerUnlockAll.PlayAnimation(true);
                break;
            case Screen.ShopScreen:
                shopScreen_GO.SetActive(false);
                break;
        }
        backgroundImage.PlayAnimation(true);
        StartCoroutine(DisableObject_Coroutine(1.1f));
    }
    void DisableOnAnimationEnd(GameObject go, float time)
    {
        StartCoroutine(DisableOnAnimationFinish_Coroutine(go, time));
    }
    /// <summary>
    /// Counts down in unscaled time, so it still finishes while Time.timeScale is 0; with an
    /// AnimationTime of 0.5 it ends after about half a real second. It also turns off the
    /// background.
    /// </summary>
    IEnumerator DisableOnAnimationFinish_Coroutine(GameObject go, float time)
    {
        while (time > 0) { time -= Time.unscaledDeltaTime; yield return null; }
        backgroundImage_GO.SetActive(false);
        go.SetActive(false);
    }

    void ShowItemBoughtScreen()
    {
        if (!itemBoughtPanel.activeSelf) {
            itemBoughtPanel.SetActive(true);
        }
    }


    #region BuyCallBacks

    /// <summary>
    /// Runs alongside InAppManager's handler on the same client event; only the success case shows
    /// the bought panel.
    /// </summary>
    void OnPurchaseFinished(UM_PurchaseResult result)
    {
        if (result.isSuccess) {
            ShowItemBoughtScreen();
            Manager.Client.SendEventHit("Shop", "Item was bought",
                MainGameInfo.levelName, 0, true);
        } else {
            Manager.Client.SendEventHit("Shop", "Purchase failed",
                MainGameInfo.levelName, 0, true);
        }
    }

    /// <summary>
    /// Uses the same unscaled countdown, then Hide clears the root, the bought panel and
    /// buyMenuOpen.
    /// </summary>
    IEnumerator DisableObject_Coroutine(float time)
    {
        while (time > 0) {
            time -= Time.unscaledDeltaTime;
            yield return null;
        }
        Hide();
    }
    #endregion

}
