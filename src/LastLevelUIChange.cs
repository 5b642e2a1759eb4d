using UnityEngine;

public class LastLevelUIChange : MonoBehaviour, IChangeUI {

    public GameObject nextLevelButton;

    public void ChangeUI()
    {
        int currentlyIndex = WinManager.sceneID;
        int lastLevelindex = LevelsList.Instance.lastLevelindex;

        if (lastLevelindex == currentlyIndex)
        {
            nextLevelButton.SetActive(false);
        }
    }
}
