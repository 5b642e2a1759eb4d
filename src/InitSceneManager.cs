/*
 * Waits about 2.6 seconds, then loads scene 4 if GlobalPrefs requests the tutorial and otherwise
 * asks EventManager to load the main menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class InitSceneManager : MonoBehaviour {

    private IEnumerator Start() {
        float startTime = 2.6f;
        float lerpTime = 0;
        GlobalPrefs prefs = GlobalPrefs.Instance;
        // The flag is read before the wait, so later changes to it are ignored.
        bool tutorial = prefs.PlayTutorial;

        while (lerpTime < startTime) {
            lerpTime += Time.deltaTime;

            yield return null;
        }

        if (tutorial) {
            SceneManager.LoadScene(4);
        }
        else {
            EventManager.OnLoadMainMenu(true);
        }
	}
}
