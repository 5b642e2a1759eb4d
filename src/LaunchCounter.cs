/*
 * Increments the saved launch count in Awake, then in Start reports it with the system language as
 * an analytics event.
 */
using UnityEngine;

using SA.Analytics.Google;

public class LaunchCounter : MonoBehaviour {

    private void Awake() {
        GlobalPrefs.Instance.Launch++;
    }

    void Start () {
        string lang = Application.systemLanguage.ToString();
        SA.Analytics.Google.Manager.Client.SendEventHit("Application Launch", GlobalPrefs.Instance.Launch.ToString(), lang, GlobalPrefs.Instance.Launch, true);
    }	
}
