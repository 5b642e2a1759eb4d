using UnityEngine;
using UnityEngine.SceneManagement;

public class EndMenuUI : MonoBehaviour {
    private float loadWinScene = 6.8f;

    private void OnEnable() {
        EventManager.onPlayerWin += PlayerWin;
    }

    private void OnDisable() {
        EventManager.onPlayerWin -= PlayerWin;
    }

    private void PlayerWin(OnWin onWin) {
        Invoke("LoadEndScreen", loadWinScene);
    }

    private void LoadEndScreen() {
        SceneManager.LoadScene(5);
    }
}
