/*
 * Forwards a pause button press to EventManager.OnPauseGameButton for its subscribers.
 */
using UnityEngine;

public class FirePause : MonoBehaviour {

    public void PauseGame() {
        EventManager.OnPauseGameButton();
    }
}
