/*
 * Debug tool: a reloading session (StartReloadingSesion) reloads the scene in play 20 times, each
 * reload timed by the engine's clock from its start until the reloaded scene is loaded. reloadTime
 * is the mean of the 20 times; SoundsContainer shows it when the scene starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetLoadingTIme : MonoBehaviour
{
    private const int reloadsInSession = 20;
    public static float reloadTime;
    private static int reloadsLeft;
    private static float reloadStart;
    private static float totalTime;

    public void StartReloadingSesion()
    {
        reloadsLeft = reloadsInSession;
        totalTime = 0f;
        Reload();
    }

    private static void Reload()
    {
        reloadStart = Time.realtimeSinceStartup;
        EventManager.OnChangeSceneIndex(SceneManager.GetActiveScene().buildIndex);
        EventManager.OnLoadScene();
    }

    void OnLevelWasLoaded()
    {
        if (reloadsLeft == 0)
            return;
        totalTime += Time.realtimeSinceStartup - reloadStart;
        reloadsLeft--;
        if (reloadsLeft > 0)
            Reload();
        else
            reloadTime = totalTime / reloadsInSession;
    }
}
