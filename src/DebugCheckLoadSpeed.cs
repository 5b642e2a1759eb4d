/*
 * Measures the time from a level reload event to the game start event and prints it. OnReload
 * stamps Time.time, and OnGameHasStarted subtracts that stamp; the level-loaded handler does
 * nothing.
 */
using UnityEngine;

/// <summary>
/// Check how long taker to load the level
/// </summary>
public class DebugCheckLoadSpeed : MonoBehaviour {
    private float reloadTime;
    private void OnEnable()
    {
        EventManager.onLevelReload += OnReload;
        EventManager.onLevelIsLoaded += OnLevelIsLoaded;
        EventManager.onGameStarted += OnGameHasStarted;
    }

    private void OnDisable()
    {
        EventManager.onLevelReload -= OnReload;
        EventManager.onLevelIsLoaded -= OnLevelIsLoaded;
        EventManager.onGameStarted -= OnGameHasStarted;
    }

    private void OnReload(bool quickReload)
    {
        reloadTime = Time.time;
    }

    private void OnLevelIsLoaded()
    {
    }

    private void OnGameHasStarted()
    {
        float finishTime = Time.time;

        // If the game starts without an earlier reload, reloadTime is still 0 and the result is
        // the time since startup.
        float totalTime = finishTime - reloadTime;
        print("Loading Time as Game Started = " + totalTime);
        print("================================================");
    }


}
