/*
 * When disabled without a win, requests a level reload after saveTimeToReload seconds.
 */
using UnityEngine;

public class SaveTimeToReload : MonoBehaviour
{
    public float saveTimeToReload = 4f;
    
    void OnDisable()
    {
        if (PlayerInfo.win == false)
        {
            EventManager.OnReloadAfterSec(saveTimeToReload);
        }
    }
}
