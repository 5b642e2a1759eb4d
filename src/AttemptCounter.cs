/*
 * Keeps attempt and play-time totals in static properties that outlive scene objects. Each game
 * start adds one attempt, and each win or death with a non-zero code adds the seconds since the
 * level loaded. Loading the level menu zeroes both totals and destroys the object.
 */
using UnityEngine;

public class AttemptCounter : MonoBehaviour
{
    public static int Attempt { get; private set; }
    public static float TimeSpent { get; private set; }

    /// <summary>
    /// Awake also zeroes both totals, so a new instance restarts the count.
    /// </summary>
    public void Awake()
    {
        Attempt = 0;
        TimeSpent = 0;
    }

    void OnEnable()
    {
        EventManager.onGameStarted += Count;
        EventManager.onLoadLevelMenu += DestroyThisObject;
        EventManager.onPlayerDeath += OnPlayerDeath;
        EventManager.onPlayerWin += OnPlayerWin;
    }

    void OnDisable()
    {              
        EventManager.onGameStarted -= Count;
        EventManager.onLoadLevelMenu -= DestroyThisObject;
        EventManager.onPlayerDeath -= OnPlayerDeath;
        EventManager.onPlayerWin -= OnPlayerWin;
    }

    public static void ResetValue()
    {
        AttemptCounter.Attempt = 0;
        AttemptCounter.TimeSpent = 0;
    }

    void Count()
    {
        // Wraps after 999, so the 1000th start shows 0 again.
        Attempt++;
        if (Attempt > 999)
        {
            Attempt = 0;
        }
    }

    void DestroyThisObject()
    {
        AttemptCounter.Attempt = 0;
        AttemptCounter.TimeSpent = 0;
        Destroy(gameObject);
    }

    void GetTimeSpent()
    {
        TimeSpent = 0;
    }

    void OnPlayerDeath(int num)
    {
        if (num != 0)
        {
            // A death code of 0 adds no time.
            TimeSpent += Time.timeSinceLevelLoad;
        }
    }

    void OnPlayerWin(OnWin onWin)
    {
        TimeSpent += Time.timeSinceLevelLoad;
    }
}
