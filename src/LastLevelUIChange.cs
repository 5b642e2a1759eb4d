using UnityEngine;

public class LastLevelUIChange : MonoBehaviour, IChangeUI {

    public GameObject nextLevelButton;

    public void ChangeUI()
    {
        int currentlyIndex = WinManager.sceneID;
        int lastLevelindex = LevelsList.Instance.lastLevelIndex;

        if (lastLevelindex == currentlyIndex)
        {
            nextLevelButton.SetActive(false);
        }
    }
}
