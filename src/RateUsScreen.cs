/*
 * Shows a rate-us prompt on the end screen only when no answer is saved, the device is online, and
 * the finished scene ID is at least 13. The answer is held in wasRated and written to the "rate"
 * preference when the object is destroyed. Each button sends an analytics event tagged with the
 * sector name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateUsScreen : MonoBehaviour
{
    // fields
    // Properties
    //delegates
    private string wasRated;
    private bool internetConnection;
    private string levelName;
    //main class methods
    private void Awake()
    {
        // Sector number is scene ID minus 7, e.g. scene ID 13 gives "Sector 6".
        levelName = string.Format("Sector {0}", WinManager.sceneID - 7);        

        wasRated = PlayerPrefs.GetString("rate", "not");
        if (wasRated != "not" || !CheckInternetConnection.isConnected)
        {
            gameObject.SetActive(false);
        }

        if (WinManager.sceneID < 13)
        {
            gameObject.SetActive(false);
        }
    }

    public void LaterButton()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("End Menu", "Rate us later Button", levelName);
        gameObject.SetActive(false);
        // Saved as "later" on destroy; ResetRateUs turns it back to "not" at its Start.
        wasRated = "later";
    }

    public void YesButton()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("End Menu", "Rate us YES Button", levelName);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dash");
        wasRated = "yes";
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Writes whatever wasRated holds, including the value read in Awake if no button was
        // pressed.
        PlayerPrefs.SetString("rate", wasRated);
        PlayerPrefs.Save();
    }

    private void SetActive(GameObject obj, bool active)
    {
        if(obj.activeSelf != active)
        {
            obj.SetActive(active);
        }
    }  
}
