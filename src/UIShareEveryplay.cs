/*
 * Awake checks the recording state once, and both paths end by deactivating the object, so nothing
 * here shows it again.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIShareEveryplay : MonoBehaviour {
    void Awake() {

        if (!GlobalPrefs.Instance.RecOn || !Everyplay.IsRecording())
        {
            Hide();
            return;
        }
    }

    public void Share() {
        Everyplay.ShowSharingModal();
        // The label subtracts 7 from sceneID, so sceneID 9 sends "Sector 2".
        SA.Analytics.Google.Manager.Client.SendEventHit("End Menu", "Share Everyplay Button", "Sector " + (WinManager.sceneID - 7), 0, true);
        Hide();
    }

    public void Hide() {
        gameObject.SetActive(false);        
    }
}
