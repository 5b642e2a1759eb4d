/*
 * Waits for a player win event, then loads the scene at build index 5 after a fixed 6.8 second
 * delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndMenuUI : MonoBehaviour {
    private float endScreenDelay = 6.8f;

    private void OnEnable() {
        EventManager.onPlayerWin += PlayerWin;
    }

    private void OnDisable() {
        EventManager.onPlayerWin -= PlayerWin;
    }

    private void PlayerWin(OnWin onWin) {
        // Invoke looks the method up by name, so renaming LoadEndScreen breaks it.
        Invoke("LoadEndScreen", endScreenDelay);
    }

    private void LoadEndScreen() {
        SceneManager.LoadScene(5);
    }
}
