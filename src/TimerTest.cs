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
        EventManager.onPlayerWin += PrintWinTime;
    }

    void OnDisable()
    {
        EventManager.onPlayerWin -= PrintWinTime;
    }

    private void PrintWinTime(OnWin onWin)
    {
        print(Time.time);
    }
}
