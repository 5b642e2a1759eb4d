/*
 * Destroys this object whenever a scene loads, unless that scene's build index is 1, 2, 3 or 5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroyIfAcordingToIndex : MonoBehaviour {

    void OnLevelWasLoaded()
    {
        int index = SceneManager.GetActiveScene().buildIndex;
        if (index == 2 || index == 3 || index == 1 || index == 5)
        {
            return;
        }

        Destroy(gameObject);
    }
}
