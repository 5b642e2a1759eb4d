/*
 * Labels sent with the analytics hits: the device's language and the name of the scene in play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class MainGameInfo
{
    public static string language
    {
        get { return Application.systemLanguage.ToString(); }
    }

    public static string levelName
    {
        get { return SceneManager.GetActiveScene().name; }
    }
}
