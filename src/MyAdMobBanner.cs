/*
 * Creates a standard bottom banner once the ad manager is ready, but only if an active
 * MainMenu-tagged object existed at start. It hides the banner as soon as it appears if that menu
 * is still active or has been destroyed. The banner is hidden when scene index 1 loads and
 * destroyed when the component is disabled.
 */
using UnityEngine;
using System.Collections;

public class MyAdMobBanner : MonoBehaviour
{
    private int banner;


    void OnEnable()
    {
    }

    void OnDisable()
    {
        DestroyBanner();
    }
  
    void OnLevelWasLoaded(int level)
    {
        if (level == 1)
        {
            HideMyBanner();
        }
    }

    IEnumerator Start()
    {
       // Looked up before initialisation; FindGameObjectWithTag returns only active objects, so an
       // inactive menu means no banner is created.
       GameObject mainMenu = GameObject.FindGameObjectWithTag("MainMenu");
        UM_AdManager.Init();

        while (!UM_AdManager.IsInited)
        {
            yield return null;
        }
        if (mainMenu != null)
        {
            StartCoroutine(CreateMyBanner(mainMenu));
        }

    }

    public void ShowMyBanner()
    {
        if (UM_AdManager.IsBannerLoaded(banner))
        {
            if (!UM_AdManager.IsBannerOnScreen(banner))
            {
                UM_AdManager.ShowBanner(banner);
            }
        }
    }

    public void HideMyBanner()
    {
        if (UM_AdManager.IsBannerOnScreen(banner))
        {
            UM_AdManager.HideBanner(banner);
        }
    }

    IEnumerator CreateMyBanner(GameObject mainMenu)
    {
        banner = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
        while (!UM_AdManager.IsBannerOnScreen(banner))
        {
            yield return null;
        }

        if (mainMenu == null || mainMenu.activeSelf)
        {
            HideMyBanner();
        }
    }
    void RefreshBanner()
    {
        UM_AdManager.RefreshBanner(banner);
    }


    void DestroyBanner()
    {
        if (UM_AdManager.IsBannerLoaded(banner))
            UM_AdManager.DestroyBanner(banner);
    }
}
