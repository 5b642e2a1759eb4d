/*
 * Keeps an AdMob interstitial loaded and shows it on request. The first load happens two seconds
 * of real time after Start, and each close or failed load queues another. Closing an interstitial
 * resets the advert countdown and reloads the current scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// An Admob interstitial manager.
/// </summary>
public class AdMobInterstitialManager : MonoBehaviour
{
    public bool IsReady
    {
        get { return GoogleMobileAd.IsInterstitialReady; }
    }
  
    void OnEnable()
    {
        GoogleMobileAd.OnInterstitialClosed += OnInterstitialClosed;
        GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialLoadFail;
    }


    void OnDisable()
    {
        GoogleMobileAd.OnInterstitialClosed -= OnInterstitialClosed;
        GoogleMobileAd.OnInterstitialFailedLoading -= OnInterstitialLoadFail;
    }

    void Awake()
    {
        if (!UM_AdManager.IsInited)
        {
            UM_AdManager.Init();
        }
    }

	// Use this for initialization
	IEnumerator Start()
	{
        float time = 2;

        while(time>0f)
        {
            time -= Time.unscaledDeltaTime;
            yield return null;
        }

        LoadAd();
    }

    void LoadAd()
    {
        UM_AdManager.LoadInterstitialAd();
    }

    public void StartAd()
    {
    }

    /// <summary>
    /// Shows the advertisement.
    /// </summary>
    public void ShowAd()
    {
        UM_AdManager.ShowInterstitialAd();
    }

    void OnInterstitialClosed()
    {
        // Clears the ad manager's callbacks and preloads the next interstitial. It then hands
        // EventManager the same reset-and-reload sequence that a watched video triggers.
        UM_AdManager.ResetActions();
        LoadAd();
        EventManager.OnResetAdvertTimer();
        EventManager.OnSetPauseAfterReload();
        EventManager.OnChangeSceneIndex(SceneManager.GetActiveScene().buildIndex);
        EventManager.OnLoadScene();

    }

    void OnInterstitialLoadFail()
    {
        // A failed load retries at once each time, as long as the ad manager is initialised.
        if (UM_AdManager.IsInited)
        {
            LoadAd();
        }
    }

    void OnDestroy()
    {
        // Removes the handlers again; removing a handler that is not attached leaves the event
        // unchanged.
        GoogleMobileAd.OnInterstitialClosed -= OnInterstitialClosed;
        GoogleMobileAd.OnInterstitialFailedLoading -= OnInterstitialLoadFail;
    }
}
