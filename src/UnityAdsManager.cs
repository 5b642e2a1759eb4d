/*
 * Plays Unity Ads videos and turns their outcome into EventManager calls that reload the current
 * scene and restart the advert countdown.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAdsManager : MonoBehaviour
{

      private ShowOptions options;

    public bool IsReady()
    {
        // Queries the default placement, the same one PlayVideAd shows.
        Debug.Log("Unity ads is ready = " + Advertisement.IsReady());
        return Advertisement.IsReady();
    }
    public void PlayVideAd()
    {
        Debug.Log("Vide Ads Started");
        
        // A null placement id makes Advertisement.Show use the default placement, and
        // HandleShowResult receives the outcome.
        string zoneId = null;

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show(zoneId, options);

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
            EventManager.OnChangeSceneIndex(SceneManager.GetActiveScene().buildIndex);
            EventManager.OnLoadScene();
            EventManager.OnResetAdvertTimer();
        }
        else
        {
            //Advert was not shown... 
            //Reset the countdown here... 
            EventManager.OnResetAdvertTimer();
            EventManager.OnPauseGame(false);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only a video watched to the end takes the reload branch; a skipped or failed one resumes.
        OnVideoFinished(result == ShowResult.Finished);
    }

}
