/*
 * Keeps a Text label showing the sector name for whichever build index EventManager announces
 * through its scene-index event. The handler is subscribed only while the component is enabled,
 * and it maps each index to a fixed title string.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTitle : MonoBehaviour
{
    // fields
    // Properties
    public Text title;

    //delegates
    //main class metods
    private void OnEnable()
    {
        EventManager.onChangeSceneIndex += ChangeTitle;
    }

    private void OnDisable()
    {
        EventManager.onChangeSceneIndex -= ChangeTitle;
    }

    private void Awake()
    {
        // Looks up the Text on the object of the assigned title, so title must be set in the
        // Inspector before Awake.
        title = title.GetComponent<Text>();
    }

    private void ChangeTitle(int buildIndex)
    {
        // Build indices 8–20 map to SECTOR 07–19 and 21–26 map to SECTOR 01–06, so index 21 shows
        // SECTOR 01 and index 8 shows SECTOR 07.
        switch (buildIndex)
        {
            case 8:
                title.text = "SECTOR 07";
                break;
            case 9:
                title.text = "SECTOR 08";
                break;
            case 10:
                title.text = "SECTOR 09";
                break;
            case 11:
                title.text = "SECTOR 10";
                break;
            case 12:
                title.text = "SECTOR 11";
                break;
            case 13:
                title.text = "SECTOR 12";
                break;
            case 14:
                title.text = "SECTOR 13";
                break;
            case 15:
                title.text = "SECTOR 14";
                break;
            case 16:
                title.text = "SECTOR 15";
                break;
            case 17:
                title.text = "SECTOR 16";
                break;
            case 18:
                title.text = "SECTOR 17";
                break;
            case 19:
                title.text = "SECTOR 18";
                break;
            case 20:
                title.text = "SECTOR 19";
                break;
            case 21:
                title.text = "SECTOR 01";
                break;
            case 22:
                title.text = "SECTOR 02";
                break;
            case 23:
                title.text = "SECTOR 03";
                break;
            case 24:
                title.text = "SECTOR 04";
                break;
            case 25:
                title.text = "SECTOR 05";
                break;
            case 26:
                title.text = "SECTOR 06";
                break;
            // Any index outside 8–26 shows this placeholder instead of a sector name.
            default:
                title.text = "Not Defined!";
                break;
        }
    }

}
