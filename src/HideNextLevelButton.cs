/*
 * Hides the next-level button when the current level ID is at or beyond LevelsList.lastLevelIndex.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HideNextLevelButton : MonoBehaviour {
    public GameObject nextLevelButton;

    private void Awake() {
        int levelID = LevelsList.Instance.GetSceneID(SceneManager.GetActiveScene().buildIndex);

        if (levelID >= LevelsList.Instance.lastLevelIndex) {
            nextLevelButton.SetActive(false);
        }
    }
}
