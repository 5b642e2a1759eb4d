/*
 * Implements IChangeUI by hiding the next-level button when the finished scene's id equals
 * LevelsList's last level index. Otherwise the button's state is left as it is.
 */
using UnityEngine;

public class LastLevelUIChange : MonoBehaviour, IChangeUI {

    public GameObject nextLevelButton;

    public void ChangeUI()
    {
        int currentlyIndex = WinManager.sceneID;
        int lastLevelIndex = LevelsList.Instance.lastLevelIndex;

        if (lastLevelIndex == currentlyIndex)
        {
            nextLevelButton.SetActive(false);
        }
    }
}
