/*
 * Waits five seconds of unscaled time, then requests scene index 21 and a load exactly once. When
 * disabled, it clears the tutorial preference and saves it.
 */
using UnityEngine;

public class InitAnimation : MonoBehaviour
{
    float time = 5f;
    bool ready = true;

    void Update()
    {
        time -= Time.unscaledDeltaTime;
        if (time < 0f && ready) {
            ready = false;
            EventManager.OnChangeSceneIndex(21);
            EventManager.OnLoadScene();
        }
    }

    void OnDisable()
    {
        var _globalPrefs = GlobalPrefs.Instance;
        _globalPrefs.PlayTutorial = false;
        _globalPrefs.Save();
    }
}
