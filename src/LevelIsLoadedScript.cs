/*
 * Reports the level loaded on Awake, then waits frame by frame until PlayerInfo.position.x reaches
 * 1 and reports the game started.
 */
using UnityEngine;
using System.Collections;

public class LevelIsLoadedScript : MonoBehaviour
{

    void Awake()
    {
        EventManager.OnLevelIsLoaded();
    }

    IEnumerator Start()
    {
        while (PlayerInfo.position.x < 1f) {
            yield return null;
        }
        EventManager.OnGameStarted();
    }
}
