/*
 * Debug tool: a reloading session (StartReloadingSesion) reloads the scene in play 20 times, one
 * reload starting as the last one is loaded, timed by the engine's clock. reloadTime is the mean of
 * the 20 reloads; SoundsContainer shows it when the scene starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetLoadingTIme : MonoBehaviour
{
    private const int reloadsInSession = 20;
    public static float reloadTime;
    private static int reloadsLeft;
    private static float sessionStart;

    public void StartReloadingSesion()
    {
        reloadsLeft = reloadsInSession;
        sessionStart = Time.realtimeSinceStartup;
        Reload();
    }

    private static void Reload()
    {
        EventManager.OnChangeSceneIndex(SceneManager.GetActiveScene().buildIndex);
        EventManager.OnLoadScene();
    }

    void OnLevelWasLoaded()
    {
        if (reloadsLeft == 0)
            return;
        reloadsLeft--;
        if (reloadsLeft > 0)
            Reload();
        else
            reloadTime = (Time.realtimeSinceStartup - sessionStart) / reloadsInSession;
    }
}
