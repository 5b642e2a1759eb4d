/*
 * Debug tool: times a reload of the scene in play, from StartReloadingSesion until the reloaded
 * scene is loaded, in real seconds. SoundsContainer shows reloadTime when the scene starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetLoadingTIme : MonoBehaviour
{
    public static float reloadTime;
    private static System.Diagnostics.Stopwatch stopwatch;

    public void StartReloadingSesion()
    {
        stopwatch = System.Diagnostics.Stopwatch.StartNew();
        EventManager.OnChangeSceneIndex(SceneManager.GetActiveScene().buildIndex);
        EventManager.OnLoadScene();
    }

    void OnLevelWasLoaded()
    {
        if (stopwatch == null)
            return;
        reloadTime = (float)stopwatch.Elapsed.TotalSeconds;
        stopwatch = null;
    }
}
