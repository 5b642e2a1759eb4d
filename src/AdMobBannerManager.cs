/*
 * Shows a banner on Android with a placeholder canvas beside it, driven by onShowAdMobBanner
 * events, and runs a panel for buying ad removal. The banner is created in Start at a size chosen
 * from the screen diagonal. Update then mirrors showBanner into the native banner and the canvases
 * every frame. The static buyAdMobPanelOpen flag tells other code whether that panel is up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.iOS.StoreKit;

public class AdMobBannerManager : MonoBehaviour {

    /// <summary>
    /// Static, so it is shared by every instance; it is cleared on disable and one frame after the
    /// panel closes.
    /// </summary>
    public static bool buyAdMobPanelOpen;

    public GameObject advertCanvas;
    public GameObject tabetAdvertCanvas;
    public GameObject buyAdvertPanel;

    int bannerId;
    bool showBanner;
    bool tablet;


    void OnEnable()
    {
        EventManager.onShowAdMobBanner += DisplayBanner;
  
    }


    void OnDisable()
    {
        EventManager.onShowAdMobBanner -= DisplayBanner;
        buyAdMobPanelOpen = false;
    }

    void OnLevelWasLoaded()
    {
        showBanner = false;
    }

    /// <summary>
    /// This method only shows the banner; hiding is left to Update, which hides it whenever
    /// showBanner is false.
    /// </summary>
    void DisplayBanner(bool displayBanner)
    {
        showBanner = displayBanner;
        StatusBar(displayBanner);
        if (showBanner)
        {
            ShowBanner(bannerId);
        }
    }

    void Awake()
    {
        UM_AdManager.Init();
    }

    void Start()
    {
       
        if (Application.platform == RuntimePlatform.Android)
        {
            // Over 6.5 inches counts as a tablet and gets a MEDIUM_RECTANGLE, smaller screens a
            // standard BANNER; off Android bannerId stays 0.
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
        if (!showBanner)
        {
            if (UM_AdManager.IsBannerLoaded(bannerId) && UM_AdManager.IsBannerOnScreen(bannerId))
            {
                UM_AdManager.HideBanner(bannerId);
            }
            advertCanvas.SetActive(false);
            tabetAdvertCanvas.SetActive(false);
        }
        else if (tablet)
        {
            tabetAdvertCanvas.SetActive(true);
        }
        else
        {
            advertCanvas.SetActive(true);
        }

        // The Cancel input closes the buy panel only while it is open.
        if (Input.GetButtonDown("Cancel"))
        {
            if (buyAdMobPanelOpen)
            {
                HideBuyAdvertPanel();
            }

        }       

    }

    int CreateBanner()
    {
        return UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
    }

    int CreateTabletBanner()
    {
        return UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.MEDIUM_RECTANGLE);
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

    void DestroyBanner()
    {
    }

    void StatusBar(bool displayBanner)
    {
    }
    /// <summary>
    /// Gets the device's screen size in inches.
    /// </summary>
    /// <returns>The device's screen size in inches.</returns>
    private float DeviceScreenSizeInInches()
    {
        // Diagonal in inches from pixel size and dpi; for example, 1440 × 2560 at 560 dpi gives
        // about 5.24.
        float widthInches = Screen.width / Screen.dpi;
        float heightInches = Screen.height / Screen.dpi;

        float diagonalInches = Mathf.Sqrt(Mathf.Pow(widthInches, 2) + Mathf.Pow(heightInches, 2));

        return diagonalInches;
    }

    public void ShowBuyAdvertPanel()
    {
        buyAdvertPanel.SetActive(true);
        buyAdMobPanelOpen = true;
    }
    public void HideBuyAdvertPanel()
    {
        buyAdvertPanel.SetActive(false);
        StartCoroutine(HideBuyAdvertPanel_Coroutine());
    }

    /// <summary>
    /// The flag is cleared a frame later, so anything reading it during the rest of this frame,
    /// including on the same Cancel press, still sees the panel as open.
    /// </summary>
    IEnumerator HideBuyAdvertPanel_Coroutine()
    {
        yield return null;
        buyAdMobPanelOpen = false;
    }
}
