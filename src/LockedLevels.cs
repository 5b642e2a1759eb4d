/*
 * Saved progress of which sectors are open. A sector opens when the one before it in LevelsList's
 * order is first won on normal (UnlockLevel), and buying "unlock all levels" opens every one.
 * Sectors 01 to 06 (builds 21 to 26) are the free part; the sectors after them must be paid for
 * with the full version, or with "unlock all levels", before they can be played. The open sectors
 * are kept as JSON under the PlayerPrefs key "LockedLevels", the way savepref keeps its prefs. The
 * purchase flags are not kept: they start false on each launch and only the billing answer sets
 * them (SetProduct).
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LockedLevels
{
    private const string Key = "LockedLevels";
    private const int firstSectorBuildIndex = 21; // sector 01
    private const int lastSectorBuildIndex = 20;  // sector 19
    private const int freeSectors = 6;            // sectors 01 to 06

    private static LockedLevels instance;

    [SerializeField] private int unlockedBuildIndex = firstSectorBuildIndex;
    private bool allLevelsUnlocked;
    private bool fullVersion;

    private LockedLevels()
    {
        var value = PlayerPrefs.GetString(Key, "{}");
        JsonUtility.FromJsonOverwrite(value, this);
    }

    public static LockedLevels Instance
    {
        get
        {
            instance = instance ?? new LockedLevels();
            return instance;
        }
    }

    public bool AllLevelsUnlocked
    {
        get { return allLevelsUnlocked; }
    }

    // Build index of the last open sector; the sectors after it are locked.
    public int LockedLevelBuildIndex
    {
        get { return allLevelsUnlocked ? lastSectorBuildIndex : unlockedBuildIndex; }
    }

    // True when the sector at buildIndex lies beyond the free part and it is not paid for.
    public bool PayToContinue_CompareBuildIndex(int buildIndex)
    {
        if (fullVersion || allLevelsUnlocked)
        {
            return false;
        }
        return LevelsList.Instance.GetSceneID(buildIndex) >= PlayerInfo.firstLevelBuildIndex + freeSectors;
    }

    // Opens the sector after the one being played, if it is not open yet.
    public void UnlockLevel()
    {
        LevelsList levelsList = LevelsList.Instance;
        int next = levelsList.NextSceneBuildIndex(SceneManager.GetActiveScene().buildIndex);
        if (next < PlayerInfo.firstLevelBuildIndex || levelsList.GetSceneID(next) <= levelsList.GetSceneID(unlockedBuildIndex))
        {
            return;
        }
        unlockedBuildIndex = next;
        Save();
        EventManager.OnNewLevelUnlocked();
    }

    public void UnlockAllLevels()
    {
        allLevelsUnlocked = true;
    }

    public void LockBoughtLevels()
    {
        allLevelsUnlocked = false;
    }

    public void UnlockFullVersion()
    {
        fullVersion = true;
    }

    public void LockFullVersion()
    {
        fullVersion = false;
    }

    // Back to sector 01 alone; what was bought stays.
    public void ResetLevels()
    {
        unlockedBuildIndex = firstSectorBuildIndex;
    }

    public void Save()
    {
        var value = JsonUtility.ToJson(this);
        PlayerPrefs.SetString(Key, value);
        PlayerPrefs.Save();
    }
}
