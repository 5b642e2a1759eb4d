/*
 * Prints Time.time when the component is enabled and again when EventManager raises onPlayerWin,
 * so the two log lines mark the start and end of the run.
 */
using UnityEngine;

public class TimerTest : MonoBehaviour
{
    void OnEnable()
    {
        print(Time.time);
        EventManager.onPlayerWin += SaveTime;
    }

    void OnDisable()
    {
        EventManager.onPlayerWin -= SaveTime;
    }

    private void SaveTime(OnWin onWin)
    {
        print(Time.time);
    }
}
