/*
 * Shows an AdMob banner during gameplay only to players who bought nothing, with a cooldown
 * between appearances. A coroutine waits for internet, the store connection and a known purchase
 * state, then either creates a banner sized for the device or disables the whole object. Requests
 * arrive as onShowAdMobBanner events, and Update keeps the native banner and the matching
 * placeholder canvas in step with showBanner. HideAdMobButton hides the banner, starts the
 * cooldown and may open the shop's ad-removal screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SA.iOS.StoreKit;

public class AdMobBannerGame : MonoBehaviour
{
   public GameObject advertCanvas;
   public GameObject tabetAdvertCanvas;
 
    /// <summary>
    /// Compared with a roll of Random.Range(0, 9), which gives 0 to 8. The buy screen opens when
    /// the roll is at most this value, so 5 opens it six times in nine, and 8 or 9 always does.
    /// </summary>
    [Header(" 0 = always hide banner, 10 = always show buy panel")]
    [Range(0, 9)]
    public int showPanelOrHideBanner=5;
    private int bannerId;
    private bool showBanner;
    /// <summary>
    /// Cooldown in seconds, loaded into timer by HideAdMobButton; the banner cannot return until it
    /// runs out.
    /// </summary>
    public float timeToShowAdvert = 60;
    private float timer;
    private bool tablet;
    private CheckInternetConnection checkInternetConnection;
    private InAppManager inAppManager;

    void OnEnable()
    {
        EventManager.onShowAdMobBanner += DisplayBanner;
        EventManager.onDisableAds += DisableAllAds;
    }

  
    void OnDisable()
    {
        EventManager.onShowAdMobBanner -= DisplayBanner;
        EventManager.onDisableAds -= DisableAllAds;
    }
 
    void OnDestroy()
    {
    }

    void OnLevelWasLoaded()
    {
        showBanner = false;
    }
   
    void DisplayBanner(bool displayBanner)
    {
        // During the cooldown the requested state is ignored, so a request to show cannot override
        // a recent close.
        if (timer <= Mathf.Epsilon)
        {
            showBanner = displayBanner;
        }
        if (showBanner && (timer <= Mathf.Epsilon))
        {
            ShowBanner(bannerId);
        }
        else
        {
            HideBanner(bannerId);
        }
    }

    void Awake()
    {

        advertCanvas.SetActive(false);
        tabetAdvertCanvas.SetActive(false);
        // Both components are expected on the parent object; the banner coroutine reads them every
        // frame while it waits.
        checkInternetConnection = transform.parent.GetComponent<CheckInternetConnection>();
        inAppManager = transform.parent.GetComponent<InAppManager>();

    }

    void Start()
    {
        if (!UM_AdManager.IsInited)
        {
            UM_AdManager.Init();
        }
        StartCoroutine(CreateBanner_Coroutine());
    }
    void CreateNewBanner()
    {
        // On other platforms bannerId stays 0, which makes Update and the show, hide and destroy
        // helpers do nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            // Diagonals over 6.5 inches count as tablets and get a FULL_BANNER; smaller screens
            // get a MEDIUM_RECTANGLE. Update pairs each with its own placeholder canvas.
            if (DeviceScreenSizeInInches() > 6.5f)
            {
                bannerId = CreateTabletBanner();
                tablet = true;
            }
            else
            {
                bannerId = CreateBanner();
                tablet = false;
            }
        }
    }
    void Update()
    {
        if (bannerId != 0)
        {
            if (timer > 0)
            {
                timer -= Time.unscaledDeltaTime;
            }

            // While hidden, the native banner and both canvases are switched off every frame.
            // While shown, only the canvas for this device is switched on, and only once the
            // cooldown is over.
            if (!showBanner)
            {
                if (UM_AdManager.IsBannerLoaded(bannerId) && UM_AdManager.IsBannerOnScreen(bannerId))
                {
                    UM_AdManager.HideBanner(bannerId);
                }

                if (advertCanvas.activeSelf)
                {
                    advertCanvas.SetActive(false);
                }
                if (tabetAdvertCanvas.activeSelf)
                {
                    tabetAdvertCanvas.SetActive(false);
                }
            }
            else if (timer <= Mathf.Epsilon)
            {
                if (tablet)
                {
                    if (!tabetAdvertCanvas.activeSelf)
                    {
                        tabetAdvertCanvas.SetActive(true);
                    }
                }
                else
                {
                    if (!advertCanvas.activeSelf)
                    {
                        advertCanvas.SetActive(true);
                    }
                }
            }
        }
    }

    int CreateBanner()
    {
        return UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.MEDIUM_RECTANGLE);
    }

    int CreateTabletBanner()
    {
        return UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.FULL_BANNER);
    }

    void HideBanner(int banner)
    {
        if (banner != 0)
        {
            if (UM_AdManager.IsBannerLoaded(banner) && UM_AdManager.IsBannerOnScreen(banner))
            {
                UM_AdManager.HideBanner(banner);
            }
        }
    }

    void ShowBanner(int banner)
    {
        if (banner != 0)
        {
            if (UM_AdManager.IsBannerLoaded(banner) && !UM_AdManager.IsBannerOnScreen(banner))
            {
                UM_AdManager.ShowBanner(banner);
            }
        }
    }

    void DestroyBanner(int banner)
    {
        if (banner != 0)
        {
            UM_AdManager.DestroyBanner(banner);
        }
    }
    /// <summary>
    /// Gets the device's screen size in inches.
    /// </summary>
    /// <returns>The device's screen size in inches.</returns>
    private float DeviceScreenSizeInInches()
    {
        // Pixels divided by dots per inch give inches: 1080 × 1920 at 480 dpi is 2.25 × 4, a
        // diagonal of about 4.59. A dpi of 0 gives an infinite result, which takes the tablet
        // path.
        float widthInches = Screen.width / Screen.dpi;
        float heightInches = Screen.height / Screen.dpi;

        float diagonalInches = Mathf.Sqrt(Mathf.Pow(widthInches, 2) + Mathf.Pow(heightInches, 2));

        return diagonalInches;
    }

    public void ShowBuyAdvertPanel()
    {
        EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.DisableAds);
    }

    void DisableAllAds(bool disable)
    {
        if (disable)
        {
            // here we can disable all adverts
            EventManager.onDisableAds -= DisableAllAds;
            // The handler is removed first, so later disable events are ignored; the banner is
            // destroyed only if one was created, and its placeholder canvases go with it.
            if (bannerId != 0)
            {
                DestroyBanner(bannerId);
                bannerId = 0;
            }
            showBanner = false;
            advertCanvas.SetActive(false);
            tabetAdvertCanvas.SetActive(false);
        }
    }

    public void HideAdMobButton()
    {
        int showBuyPanel = Random.Range(0, 9);
        showBanner = false;
        timer = timeToShowAdvert;
        if (showBuyPanel <= showPanelOrHideBanner)
        {
            ShowBuyAdvertPanel();
        }
    }

    IEnumerator CreateBanner_Coroutine()
    {
        // Waits one frame, then blocks until internet is not Disconected, the store reports a
        // connection and the purchase state is known.
        yield return null;
        while (checkInternetConnection.internetConnection == CheckInternetConnection.InternetConnection.Disconected)
        {
            yield return null;
        }
        while (!InAppManager.isConnected)
        {
            yield return null;
        }
        while (inAppManager.inAppPurchaseState == InAppManager.InAppState.Undefined)
        {
            yield return null;
        }
        yield return null;
        // Buyers of ad removal or of everything get this object deactivated, which also
        // unsubscribes it from banner and disable events through OnDisable.
        switch (inAppManager.inAppPurchaseState)
        {
            case InAppManager.InAppState.Undefined:
                break;
            case InAppManager.InAppState.NothnigBought:
                CreateNewBanner();
                break;
            case InAppManager.InAppState.DisableAds:
                this.gameObject.SetActive(false);
                break;
            case InAppManager.InAppState.BoughtAll:
                this.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
}
