/*
 * On Awake, writes the completion status of the level at sceneIndex into this object's Text, using
 * that level's stored difficulty to choose label, font and colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrintLevelStatusStatistics : MonoBehaviour
{
    // fields
    public int sceneIndex;
    // Properties
    public Font fontBold;

    //delegates
    //main class methods
    private void Awake()
    {
        Text textUI = GetComponent<Text>();
        LevelPrefs levelStat = new LevelPrefs(sceneIndex);
        // Difficulty 0 means not completed; 1–3 switch to the bold font, 2 and 3 also recolour the
        // text, and any other value shows a fallback label.
        switch (levelStat.levelDif)
        {
            case 0:
                textUI.text = "Not Completed";
                break;
            case 1:
                textUI.text = "Normal Completed";
                textUI.font = fontBold;
                break;
            case 2:
                textUI.text = "Hard Completed";
                textUI.font = fontBold;
                textUI.color = Color.yellow;
                break;
            case 3:
                textUI.text = "Insane Completed";
                textUI.font = fontBold;
                textUI.color = Color.red;
                break;
            default:
                textUI.text = "Unknow";
                break;
        }
    }
}
