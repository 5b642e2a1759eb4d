/*
 * On each onFireVideoAd event, decides whether a video advert plays and from which provider.
 * Nothing plays once every level is unlocked or before AdvertTimer reaches Ready. Otherwise Unity
 * Ads is preferred to an AdMob interstitial, and each choice is logged to Google Analytics first.
 */
using UnityEngine;

public class VideoAdsManager : MonoBehaviour
{
    public AdColonyManager adColonyManager;
    public AdMobInterstitialManager adMobInterstitialManager;
    public UnityAdsManager unityAdsManager;
   
    public AdvertTimer advertTimer;
	
    void OnEnable()
    {
        EventManager.onFireVideoAd += CheckIfCanPlayVideoAds;
    }
    
    void OnDisable()
    {
        EventManager.onFireVideoAd -= CheckIfCanPlayVideoAds;
    }

    void CheckIfCanPlayVideoAds(bool fire)
    {
        bool adMobInterstitialReady = false;
        bool unityAdsReady = false;

        bool allLevelsUnlocked = LockedLevels.Instance.AllLevelsUnlocked;
        if (allLevelsUnlocked)
        {
            return;
        }

        // If neither provider is ready nothing happens and the timer stays Ready, so the next
        // event tries again.
        if (advertTimer.readyToPlayAd == AdvertTimer.ReadyToPlayAd.Ready )
        {
            //ADMOB
            if (adMobInterstitialManager.gameObject.activeSelf)
            {
                adMobInterstitialReady = adMobInterstitialManager.IsReady;
            }

            // A provider whose GameObject is inactive counts as not ready, so deactivating it
            // removes it from the choice.
            if (unityAdsManager.gameObject.activeSelf)
            {
                unityAdsReady = unityAdsManager.IsReady();
            }

            if (unityAdsReady)
            {
                SA.Analytics.Google.Manager.Client.SendEventHit("Adverts", "Play Unity Ads", MainGameInfo.language, 0, true);
                unityAdsManager.PlayVideAd();
                return;
            }
            else if (adMobInterstitialReady)
            {
                SA.Analytics.Google.Manager.Client.SendEventHit("Adverts", "Play AdMob Interstitial", MainGameInfo.language, 0, true);
                adMobInterstitialManager.ShowAd();
                return;
            }
          



        }

    }
}
