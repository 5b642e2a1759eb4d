/*
 * Writes the sector label and the difficulty-mode label for the active scene. The scene's build
 * index is mapped through LevelsList to a scene id, offset by PlayerInfo.firstLevelBuildIndex and
 * made one-based, and numbers below 10 are zero-padded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeSectorName : MonoBehaviour {
    public Text sceneName;
    public Text sceneMode;

    void Awake()
    {
        int selectedLevelIndex = LevelsList.Instance.GetSceneID(SceneManager.GetActiveScene().buildIndex);

        // An id equal to firstLevelBuildIndex + 4 becomes 4, then 5, which is shown as "Sector
        // 05".
        selectedLevelIndex -= PlayerInfo.firstLevelBuildIndex;
        selectedLevelIndex++;

        if (selectedLevelIndex < 10)
        {
            sceneName.text = string.Format("Sector 0{0}",selectedLevelIndex);
        }
        else
        {
            sceneName.text = string.Format("Sector {0}", selectedLevelIndex);
        }

        string mode;

        switch(GlobalPrefs.Instance.GlobalDifficult)
        {
            case 1:
                mode = "Normal Mode";
                break;
            case 2:
                mode = "Hard Mode";
                break;
            case 3:
                mode = "Insane Mode";
                break;
            // Difficulty values outside 1 to 3 leave the mode label empty.
            default:
                mode = string.Empty;
                break;
        }

        sceneMode.text = mode;
    }
}
