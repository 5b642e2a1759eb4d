/*
 * Holds one level's display state for one difficulty, together with the shared UI images that
 * StartLevelUI assigns. The state is worked out once in the constructor from saved LevelPrefs:
 * first from completion and star count, then, unless every level is unlocked, a hard or insane
 * level is forced to Locked when the easier difficulty has fewer than three stars.
 */
using UnityEngine;

public class LevelInfoProgress
{
    public enum State
    {
        NoStar,
        OneStar,
        TwoStars,
        ThreeStars,
        NotFinished,
        Locked
    }

    public UnityEngine.UI.Image star1;
    public UnityEngine.UI.Image star2;
    public UnityEngine.UI.Image star3;

    public int levelCount;
    private int levelBuildIndex;
    public int difficult;

    public UnityEngine.UI.Image starBG;
    public UnityEngine.UI.Image Locked;

    public State state;
    public bool levelFinished;
    public UnityEngine.UI.Image difficultyImage;

    public LevelInfoProgress (int levelBuildIndex, int difficult)
    {
        this.levelBuildIndex = levelBuildIndex;
        this.difficult = difficult;

        // Example: completed with 2 stars gives TwoStars; completed with 0 or any value outside 1
        // to 3 gives NoStar; not completed gives NotFinished whatever Stars holds.
        LevelPrefs prefs = new LevelPrefs (levelBuildIndex, difficult);
        if (prefs.LevelCompleted > 0)
        {
            levelFinished = true;
        }
        int stars = prefs.Stars;
        if (levelFinished)
        {
            switch (stars)
            {
                case 1: state = State.OneStar; break;
                case 2: state = State.TwoStars; break;
                case 3: state = State.ThreeStars; break;
                default: state = State.NoStar; break;
            }
        }
        else
        {
            state = State.NotFinished;
        }

        // The lock check runs last, so it overrides a finished state: hard cleared with three
        // stars still shows Locked while normal has two. Insane looks only at hard's stars.
        if (!LockedLevels.Instance.AllLevelsUnlocked)
        {
            if (difficult == 2)
            {
                LevelPrefs prefForNormal = new LevelPrefs(levelBuildIndex, 1);
                if (prefForNormal.Stars < 3)
                {
                    state = State.Locked;
                }
            }
            if (difficult == 3)
            {
                LevelPrefs prefForHard = new LevelPrefs(levelBuildIndex, 2);
                if (prefForHard.Stars < 3)
                {
                    state = State.Locked;
                }
            }
        }

    }
}
