/*
 * Builds the display state of one level button from saved progress. The constructor stores the
 * build index and reads the saved data at once. A first LevelPrefs lookup by build index gives the
 * stored difficulty. A second lookup, keyed by index and that difficulty, gives the completion
 * count and stars. Completed levels get a star icon, and unfinished ones are marked Locked or
 * LevelNotFinished by comparing scene IDs through the LockedLevels and LevelsList singletons,
 * which must exist before any LevelInfo is built.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelInfo
{
    // fields
    // Properties
    public enum IconState
    {
        /// <summary>
        /// Icon states the constructor assigns; Undefined is the enum default and is never set by
        /// the shown code.
        /// </summary>
        Undefined,
        LevelNotFinished,
        LevelFinished,
        OneStar,
        TwoStars,
        ThreeStars,
        Locked
    }

    public string levelName;
    public Image warning;
    public Image difficulty;
    public Image star1;
    public Image star2;
    public Image star3;
    public Image levelIcon;
    public Image lockedIcon;


    // this is level Difficult
    private int levelDiff;

    private int levelBuildIndex;
    private bool playToContinue; // need LockedLevel class to initialize this variable
    public bool PlayToContinue
    {
        get { return playToContinue; }
        private set { playToContinue = value; }
    }

    // LevelInfo init
    public LevelInfo(int levelBuildIndex)
    {
        this.levelBuildIndex = levelBuildIndex;
        // All icon, difficulty and pay-to-continue state is fixed here, once per instance.
        SetUpLevelInfo();
    }

    public IconState Icon { get; set; }
    public int Difficult { get; set; }

    // this methdd need give us data from PlayerPrefs about current level and players progress
    private void SetUpLevelInfo()
    {
        LevelPrefs levelPrefsMain = new LevelPrefs(levelBuildIndex);
        // Uses the difficulty read by the first lookup, so completion and stars come from that
        // difficulty's record.
        LevelPrefs levelPrefsWithDifficult = new LevelPrefs(levelBuildIndex, levelPrefsMain.levelDif);

        int numOfLevelCompleted = levelPrefsWithDifficult.LevelCompleted;

        Difficult = levelPrefsMain.levelDif;

        bool levelCompleted = numOfLevelCompleted > 0;

        LockedLevels lockedLevels = LockedLevels.Instance;

        // PlayToContinue initialize here (class LockedLevels should be initialize early
        if (LockedLevels.Instance.PayToContinue_CompareBuildIndex(levelBuildIndex))
        {
            // Only ever set to true here; otherwise it keeps the bool default of false.
            playToContinue = true;
        }
        
        // LevelFinished
        if (levelCompleted)
        {
            int numOfStar = levelPrefsWithDifficult.Stars;

            switch (numOfStar)
            {
                case 1:
                    Icon = IconState.OneStar;
                    break;
                case 2:
                    Icon = IconState.TwoStars;
                    break;
                case 3:
                    Icon = IconState.ThreeStars;
                    break;
                // Zero or any count outside 1–3 falls back to the plain finished icon, e.g. Stars
                // 0 gives LevelFinished.
                default:
                    Icon = IconState.LevelFinished;
                    break;
            }
        }
        // LevelNotFinished
        else
        {
            // check level (scene) that need to be play
            int currentSceneId = LevelsList.Instance.GetSceneID(levelBuildIndex);
            int lockedLevelSceneId = LevelsList.Instance.GetSceneID(lockedLevels.LockedLevelBuildIndex);

            // Locked when this level's scene ID is past the locked level's, unless all levels are
            // unlocked; e.g. locked ID 4 with current ID 6 gives Locked, current ID 4 gives
            // LevelNotFinished.
            if (lockedLevelSceneId < currentSceneId && !lockedLevels.AllLevelsUnlocked)
            {
                Icon = IconState.Locked;
            }
            else
            {
                Icon = IconState.LevelNotFinished;
            }

            // Unfinished levels get 666 in place of the stored difficulty set above.
            Difficult = 666;
        }
    }
}
