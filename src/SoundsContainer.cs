/*
 * Button handlers for the results screen. Start shows GetLoadingTIme.reloadTime in a text field.
 * The restart and main-menu handlers send a scene index through EventManager and then request the
 * load. Reload20Times starts a reload session on an object tagged Test, if one exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundsContainer : MonoBehaviour
{
    public Text textReloadTime;
    public AudioClip[] allAudioClips;

    void Start()
    {
        textReloadTime.text = GetLoadingTIme.reloadTime.ToString();
    }

    public void RstartLevel()
    {
        // Restarts by loading the active scene's own build index.
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        EventManager.OnChangeSceneIndex(sceneIndex);
        EventManager.OnLoadScene();
    }

    public void LoadMainMenu()
    {
        // Uses the fixed build index 2.
        EventManager.OnChangeSceneIndex(2);
        EventManager.OnLoadScene();
    }

    public void Reload20Times()
    {
        GameObject reloadObject = GameObject.FindGameObjectWithTag("Test");
        // Without a Test-tagged object the call does nothing.
        if (reloadObject != null)
        {
            GetLoadingTIme reload = reloadObject.GetComponent<GetLoadingTIme>();
            reload.StartReloadingSesion();
        }

    }
}
