/*
 * Wraps the AdColony video SDK: it configures the SDK one second after start, reports whether a
 * gameplay-zone video is available and plays it. Start and finish callbacks become EventManager
 * calls that pause the game. After a watched video they reload the current scene and restart the
 * advert countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdColonyManager: MonoBehaviour
{
    string zoneIDGamePlay = "YOUR_ADCOLONY_GAMEPLAY_ZONE_ID";
    string zoneIDMenu = "YOUR_ADCOLONY_MENU_ZONE_ID";
    string appID = "YOUR_ADCOLONY_APP_ID";
    string appVersion = "version:1.07,store:google";


    void OnEnable()
    {
        AdColony.OnVideoFinished += OnVideoFinished;
        AdColony.OnVideoStarted += OnVideoStarted;
    }


    void OnDisable()
    {
        AdColony.OnVideoFinished -= OnVideoFinished;
        AdColony.OnVideoStarted -= OnVideoStarted;
    }

    IEnumerator Start()
    {
        float time = 1;

        // Counts unscaled time, so the one-second delay still passes while the game is paused with
        // timeScale 0.
        while (time > 0f)
        {
            time -= Time.unscaledDeltaTime;
            yield return null;
        }
        AdColony.Configure(appVersion, appID, zoneIDGamePlay, zoneIDMenu);
    }

    public bool IsReady()
    {
        return AdColony.IsVideoAvailable(zoneIDGamePlay);
    }

    public void PlayVideAd()
    {
        AdColony.ShowVideoAd(zoneIDGamePlay);
    }

    public void OnVideoStarted()
    { 
        EventManager.OnPauseGame(true);
    }

    public void OnVideoFinished(bool ad_shown)
    {
        if (ad_shown)
        {
            //Advert is shown... 
            //Game can take appropriate actions here...  
            EventManager.OnSetPauseAfterReload();
            // The active scene's build index is passed before OnLoadScene, so the scene being
            // played is the one that reloads.
            EventManager.OnChangeSceneIndex(SceneManager.GetActiveScene().buildIndex);
            EventManager.OnLoadScene();
            EventManager.OnResetAdvertTimer();
        }
        else
        {
            //Advert was not shown... 
            //Reset the countdown here... 
            EventManager.OnResetAdvertTimer();
            // Without a video the game resumes in place instead of reloading.
            EventManager.OnPauseGame(false);
        }
    }
}
