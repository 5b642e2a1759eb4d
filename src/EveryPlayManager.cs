/*
 * Drives Everyplay screen recording from scene loads and game events. Handlers are attached while
 * the component is enabled: Everyplay's readiness callback, player death and pause. On each level
 * load, a paused recording is stopped first. A level scene then starts a new recording, or scene 5
 * stops the current one after a 3.5 s delay. Pause and resume mirror the game's pause, and player
 * death ends any recording.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class EveryPlayManager : MonoBehaviour {

    /// <summary>
    /// Written only by the Everyplay ReadyForRecording callback, so no recording starts until that
    /// callback has reported true.
    /// </summary>
    bool readyForRecording;

    void OnEnable()
    {
        // These subscriptions are matched one for one in OnDisable, so the static events don't
        // keep calling a disabled manager.
        Everyplay.ReadyForRecording += OnReadyForRecording;
        EventManager.onPlayerDeath += OnPlayerDeath;
        EventManager.onPauseGame += OnPauseGame;
    }

    void OnDisable()
    {
        Everyplay.ReadyForRecording -= OnReadyForRecording;
        EventManager.onPlayerDeath -= OnPlayerDeath;
        EventManager.onPauseGame -= OnPauseGame;
        // Cancels a pending delayed stop, so it can't fire after the manager is switched off.
        StopAllCoroutines();
    }

    void OnLevelWasLoaded()
    {
        // A recording left paused from the previous scene is ended here before the new scene
        // decides whether to record.
        if (Everyplay.IsPaused())
        {
            Everyplay.StopRecording();
        }
        int sceneNumber = SceneManager.GetActiveScene().buildIndex;
        if (sceneNumber >= PlayerInfo.firstLevelBuildIndex)
        {
            if (readyForRecording == false)
                return;
            // Skips scenes where a recording is already running, so it is never restarted
            // mid-take.
            if (Everyplay.IsRecording())
                return;
            if (GlobalPrefs.Instance.RecOn == false)
                return;
            Everyplay.StartRecording();
        }
        else if (sceneNumber == 5)
        {
            StartCoroutine(StopRecording(3.5f));
        }

    }

    void OnReadyForRecording(bool enabled)
    {
        readyForRecording = enabled;
    }

    private void SetUpRecording()
    {
    }

    private void OnPlayerDeath(int deathNumber)
    {
        if (Everyplay.IsRecording())
            Everyplay.StopRecording();
    }

    private void OnPauseGame(bool pause)
    {
        // Each branch checks the current state first, so a repeated pause or unpause event changes
        // nothing.
        if (Everyplay.IsRecording() && pause)
        {
            Everyplay.PauseRecording();
        }
        if (Everyplay.IsPaused() && !pause)
        {
            Everyplay.ResumeRecording();
        }
    }

    private IEnumerator StopRecording(float time)
    {
        // Counts down with scaled Time.deltaTime, so the wait stalls while timeScale is 0; at 60
        // fps, 3.5 s is about 210 frames.
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }
        if (Everyplay.IsRecording())
        {
            // The metadata value is sceneID minus 7; for example, sceneID 9 is stored as 2.
            int levelNum = WinManager.sceneID - 7;
            Everyplay.SetMetadata("Sector", levelNum);
            Everyplay.StopRecording();
        }
    }
}
