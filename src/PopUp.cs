/*
 * Shows a native rate-us dialog when the player wins, and pauses the game until the dialog closes.
 * The win handler is attached only while the component is enabled. Closing the dialog unhooks the
 * callback, restores time and destroys this object, so later wins no longer reach it.
 */
using UnityEngine;

public class PopUp : MonoBehaviour
{
    MobileNativeRateUs ratePopUp;

    private void OnEnable()
    {
        EventManager.onPlayerWin += PopUpRateUS;
    }

    private void OnDisable()
    {
        EventManager.onPlayerWin -= PopUpRateUS;
    }

    private void Awake()
    {
        ratePopUp = new MobileNativeRateUs("Like this game?", "Please rate us");
        ratePopUp.SetAndroidAppUrl("https://play.google.com/store/apps/details?id=com.examplestudio.dash");
    }

    private void PopUpRateUS(OnWin onWin)
    {
        ratePopUp.OnComplete += OnRatePopUpClose;
        // Setting timeScale to 0 freezes scaled time until OnRatePopUpClose sets it back to 1.
        Time.timeScale = 0;
        ratePopUp.Start();
    }

    private void OnRatePopUpClose(MNDialogResult result)
    {
        //parsing result
        ratePopUp.OnComplete -= OnRatePopUpClose;
        Time.timeScale = 1;
        Destroy(this.gameObject);
        switch (result)
        {
            case MNDialogResult.RATED:
                
                break;
            case MNDialogResult.REMIND:
                
                break;
            //player denied the rate    
            case MNDialogResult.DECLINED:

                break;
        }
    }
}
