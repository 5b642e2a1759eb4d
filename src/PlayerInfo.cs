/*
 * Publishes the player's state in static fields for other code: world position sampled in Update
 * and again in LateUpdate, death and win flags set by EventManager events, and the time since the
 * component woke.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    public static readonly int firstLevelBuildIndex = 8;
    public static readonly int levelMenuBuildIndex = 3;


    public static Vector3 position;
    public static Vector3 positionLateUpdate;
    public static bool death;
    public static bool win;

    public static float timeSinceLevelWasLoaded;

    bool falling = false;
    bool jumping = false;

    float moveRightValue = 0.0f;
    float jumpPosition = 0.0f;

    void OnEnable()
    {
        EventManager.onPlayerDeath += OnDeath;
        EventManager.onPlayerWin += OnWin;
    }

    void OnDisable()
    {
        EventManager.onPlayerDeath -= OnDeath;
        EventManager.onPlayerWin -= OnWin;

        // Position goes back to zero when the component is disabled or destroyed.
        position = Vector3.zero;
    }

    void OnDestroy()
    {
        position = Vector3.zero;
    }

    /// <summary>
    /// Static fields outlive scene loads, so the flags and timer are cleared when a new instance
    /// wakes.
    /// </summary>
    void Awake()
    {
        death = false;
        win = false;

        timeSinceLevelWasLoaded = 0.0f;
    }

    void Update()
    {

        position = transform.position;

        timeSinceLevelWasLoaded += Time.deltaTime;
    }

    void LateUpdate()
    {
        positionLateUpdate = transform.position;
    }

    void OnDeath(int number)
    {
        // Only a positive number counts as a death.
        if (number > 0)
        {
            death = true;
        }
    }

    void OnWin(OnWin onWin)
    {
        win = true;
    }
}
