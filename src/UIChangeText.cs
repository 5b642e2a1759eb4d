/*
 * Fills the end-menu texts: the attempt count, the time spent, the finished sector, and the sector
 * that is now unlocked. Both sector numbers are a scene id minus 7. The finished sector is
 * zero-padded below 10; the unlocked one is not.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeText : MonoBehaviour , IChangeUI
{
    public Text sceneName;
    public Text attempts;
    public Text timeSpent;
    public Text unlockedSector;

    public void ChangeUI()
    {
        attempts.text = AttemptCounter.Attempt.ToString();
        // The time is cut to whole seconds before formatting. For example, 125.7 s becomes
        // "00:02:05".
        System.TimeSpan time = System.TimeSpan.FromSeconds((int)AttemptCounter.TimeSpent);
        timeSpent.text = time.ToString();

        int sceneIndex = WinManager.sceneID;
        sceneIndex -= 7;
        if(sceneIndex < 10)
            sceneName.text = string.Format("Sector 0{0}",sceneIndex);
        else
            sceneName.text = string.Format("Sector {0}", sceneIndex);

        LockedLevels lockedLevels = LockedLevels.Instance;
        int lockedIndex = lockedLevels.LockedLevelBuildIndex;
        // The locked level's build index is first mapped to a scene id, so the same minus-7 offset
        // applies as for the finished sector.
        lockedIndex = LevelsList.Instance.GetSceneID(lockedIndex);
        lockedIndex -= 7;

        unlockedSector.text = string.Format("Sector {0} unlocked", lockedIndex);

    }
}
