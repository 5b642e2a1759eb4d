/*
 * Finds the object tagged AttemptCounter, or creates an untagged empty object with that name, then
 * raises OnEndMenu. Whichever object it holds is destroyed when this component is destroyed.
 */
using UnityEngine;
using SA.Analytics.Google;

public class FireOnEndMenu : MonoBehaviour
{
    GameObject attemptCounter;

    void Awake()
    {
        var found = GameObject.FindWithTag("AttemptCounter");
        attemptCounter = found != null ? found : new GameObject("AttemptCounter");

        EventManager.OnEndMenu();
    }

    void OnDestroy()
    {
        Destroy(attemptCounter);
    }
}
