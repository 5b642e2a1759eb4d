/*
 * Collects what happens during one level from EventManager events and reports it to Google
 * Analytics when the component is disabled, which includes the object being destroyed with its
 * scene. It sends a level-start hit with difficulty and attempt count and a win hit with stars
 * collected. It also sends a death hit naming the cause and where it happened.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsAnalytics : MonoBehaviour
{
    int stars;
    /// <summary>
    /// Truncated x of the last reported enemy position, used as the distance label for enemy
    /// deaths; it is 2 until an event arrives.
    /// </summary>
    private int enemyPos=2;
    bool levelWasLoaded;
    bool playerDied;
    int deathNumber;
    bool playerWin;
    int advertFinshed;

    void OnEnable()
    {
        EventManager.onEnemyPosition += EnemyPos;
        EventManager.onPlayerDeath += OnPlayerDeath;
        EventManager.onPlayerWin += OnPlayerWin;
        EventManager.onPickUpStar += PickUpStar;
    }

    void Start()
    {
        
       SA.Analytics.Google.Manager.StartTracking();
    }

    void OnLevelWasLoaded()
    {
        levelWasLoaded = true;
    }

   

   

    void EnemyPos(Vector3 position)
    {
        enemyPos = (int)position.x;
    }

    void OnPlayerDeath(int number)
    {
        playerDied = true;
        deathNumber = number;
    }

    void PickUpStar(Vector3 pos)
    {
        stars++;
    }

    void OnPlayerWin(OnWin onWin)
    {
        playerWin = true;
    }

    void OnDisable()
    {
        EventManager.onPlayerDeath -= OnPlayerDeath;
        EventManager.onPlayerWin -= OnPlayerWin;
        EventManager.onEnemyPosition -= EnemyPos;
        EventManager.onPickUpStar -= PickUpStar;

        // Hits are sent only while the analytics client exists, and the start and win hits only if
        // OnLevelWasLoaded ran for this object.
        if (SA.Analytics.Google.Manager.Client != null)
        {
            if (levelWasLoaded)
            {
                int currentDifficult = GlobalPrefs.Instance.GlobalDifficult;
                string difficulty = "None";
                // GlobalDifficult 0 to 3 maps to Easy, Normal, Hard and Insane; any other value,
                // such as 7, is reported as Other dificulty.
                switch (currentDifficult)
                {
                    case 0:
                        difficulty = "Easy";
                        break;
                    case 1:
                        difficulty = "Normal";
                        break;
                    case 2:
                        difficulty = "Hard";
                        break;
                    case 3:
                        difficulty = "Insane";
                        break;
                    default:
                        difficulty = "Other dificulty";
                        break;
                }
                // For attempt 3 the label is "3 Attemtps" and the event value is 3.
                string attemptsNumber = string.Format("{0} Attemtps", AttemptCounter.Attempt);
                SA.Analytics.Google.Manager.Client.SendEventHit("Level Started", difficulty, attemptsNumber, AttemptCounter.Attempt, true);
                if (playerWin)
                {
                    string win = "Wins";
                    // The label counts stars picked up since this component was created, for
                    // example "4 Stars".
                    SA.Analytics.Google.Manager.Client.SendEventHit(win, difficulty, string.Format("{0} Stars", stars), AttemptCounter.Attempt, true);
                }
            }
            if (playerDied)
            {
                string death = "Deaths";

                string causeOfDeath;
                // deathNumber 1 to 7 selects a cause label and anything else becomes Other deaths,
                // but 0 sends no death hit at all.
                switch (deathNumber)
                {
                    case 1:
                        causeOfDeath = "Out of platform deaths";
                        break;
                    case 2:
                        causeOfDeath = "Triangle enemies";
                        break;
                    case 3:
                        causeOfDeath = "Laser enemies";
                        break;
                    case 4:
                        causeOfDeath = "Lava enemies";
                        break;
                    case 5:
                        causeOfDeath = "Wather enemies";
                        break;
                    case 6:
                        causeOfDeath = "Hammer enemies";
                        break;
                    case 7:
                        causeOfDeath = "Platform deaths";
                        break;
                    default:
                        causeOfDeath = "Other deaths";
                        break;
                }
                if (deathNumber != 0)
                {
                    // A death with deathNumber 1 reports the player's x position truncated to
                    // whole metres, so 12.7 becomes "12 m".
                    if (deathNumber == 1) // Platform deaths
                    {
                        SA.Analytics.Google.Manager.Client.SendEventHit(death, string.Format("{0} {1}",causeOfDeath,death),
                            string.Format("{0} m", (int)PlayerInfo.position.x), 0, true);
                    }
                    else 
                    {
                        // Other causes use the last enemy position, so an enemy reported at x 34.9
                        // gives "34 m".
                        SA.Analytics.Google.Manager.Client.SendEventHit(death, string.Format("{0} {1}", causeOfDeath, death),
                                                string.Format("{0} m",enemyPos), 0, true);
                    }
                  
                }
                
            }
        }
    }
}
