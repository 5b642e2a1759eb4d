using UnityEngine;
using SA.Analytics.Google;

public class FireOnEndMenu : MonoBehaviour
{
    GameObject attemptCounter;

    void Awake()
    {
        var prefab = GameObject.FindWithTag("AttemptCounter");
        attemptCounter = prefab != null ? prefab : new GameObject("AttemptCounter");

        EventManager.OnEndMenu();
    }

    void OnDestroy()
    {
        Destroy(attemptCounter);
    }
}
