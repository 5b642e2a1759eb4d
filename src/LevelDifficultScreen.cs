/*
 * Builds one table per difficulty, each entry pairing a build index with that difficulty's three
 * star images. When onChangeSceneIndex reports a chosen level, the stars of the matching entry in
 * every table are enabled. The level count is the number of build scenes minus 4, and entries are
 * numbered from build index 5 upward. Update tracks whether startLevelMenu is shown and stops this
 * component's coroutines when it closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class LevelDifficultScreen : MonoBehaviour {
    public GameObject startLevelMenu;
    /// <summary>
    /// Whether startLevelMenu was active on the previous frame.
    /// </summary>
    private bool onOff = false;

    public Sprite starOn;

    public GameObject easyStar1;
    public GameObject easyStar2;
    public GameObject easyStar3;
    public GameObject easyWarning;

    public GameObject normalStar1;
    public GameObject normalStar2;
    public GameObject normalStar3;
    public GameObject normalWarning;

    public GameObject hardStar1;
    public GameObject hardStar2;
    public GameObject hardStar3;
    public GameObject hardWarning;

    public GameObject insaneStar1;
    public GameObject insaneStar2;
    public GameObject insaneStar3;
    public GameObject insaneWarning;

    private LevelInfoProgress[] easyLevelsInfo;
    private LevelInfoProgress[] normalLevelsInfo;
    private LevelInfoProgress[] hardLevelsInfo;
    private LevelInfoProgress[] insaneLevelsInfo;

    private int totalLevelCount;

    private void OnEnable() {
        EventManager.onChangeSceneIndex += OnLevelWasChosen;
    }

    private void OnDisable() {
        EventManager.onChangeSceneIndex -= OnLevelWasChosen;
    }

    /// <summary>
    /// The same index is matched in all four tables, so every difficulty's stars light up for the
    /// chosen level.
    /// </summary>
    private void OnLevelWasChosen(int buildIndexNumber) {
        ChangeState(easyLevelsInfo, buildIndexNumber);
        ChangeState(normalLevelsInfo, buildIndexNumber);
        ChangeState(hardLevelsInfo, buildIndexNumber);
        ChangeState(insaneLevelsInfo, buildIndexNumber);
    }

    /// <summary>
    /// Stars are only switched on here; a later choice never turns earlier ones off.
    /// </summary>
    private void ChangeState(LevelInfoProgress[] levelInfo, int buildIndexNumber) {
        for (int i = 0; i < totalLevelCount; i++) {
            // levelCount holds the build index assigned in MakeObjects.
            if (levelInfo[i].levelCount == buildIndexNumber) {
                levelInfo[i].star1.enabled = true;
                levelInfo[i].star2.enabled = true;
                levelInfo[i].star3.enabled = true;
                
            }
        }
    }

    /// <summary>
    /// The tables must exist before any onChangeSceneIndex event, because ChangeState reads them up
    /// to totalLevelCount.
    /// </summary>
    private void Awake() {
        totalLevelCount = SceneManager.sceneCountInBuildSettings;
        // Four build scenes are excluded, e.g. 12 scenes in build settings give 8 levels.
        totalLevelCount -= 4;

        easyLevelsInfo = new LevelInfoProgress[totalLevelCount];
        normalLevelsInfo = new LevelInfoProgress[totalLevelCount];
        hardLevelsInfo = new LevelInfoProgress[totalLevelCount];
        insaneLevelsInfo = new LevelInfoProgress[totalLevelCount];

        MakeObjects(0, easyLevelsInfo, easyStar1, easyStar2, easyStar3, easyWarning);
        MakeObjects(1, normalLevelsInfo, normalStar1, normalStar2, normalStar3, normalWarning);
        MakeObjects(2, hardLevelsInfo, hardStar1, hardStar2, hardStar3, hardWarning);
        MakeObjects(3, insaneLevelsInfo, insaneStar1, insaneStar2, insaneStar3, insaneWarning);
    }

    private IEnumerator FadeAlpha_Coroutine(float time, Tweener.EaseType easeType, Image image, Color color) {
        while (true) {
            float lerpTime = time;

            while (lerpTime > 0) {
                lerpTime -= Time.deltaTime;
                float t = lerpTime / time;
                float perc = Tweener.Interpolation(t, easeType);

                color.a = Mathf.LerpUnclamped(0.0f, 1.0f, perc);
                image.color = color;
                
                yield return null;
            }
            yield return null;
        }
    }

    private void MakeObjects(int difficult, LevelInfoProgress[] levelsArray, GameObject star1, GameObject star2, GameObject star3, GameObject warning) {
        // Entries start at index 5 and rise by one, e.g. 8 levels cover indices 5 through 12.
        int buildIndex = 5;

        for (int i = 0; i < totalLevelCount; i++) {
            LevelInfoProgress level = new LevelInfoProgress(buildIndex, difficult);
            // The same GameObjects are used on every pass, so all entries in a table share one set
            // of three Images.
            level.star1 = star1.GetComponent<Image>();
            level.star2 = star2.GetComponent<Image>();
            level.star3 = star3.GetComponent<Image>();
            level.levelCount = buildIndex;

            levelsArray[i] = level;
            buildIndex++;
        }
    }

    private void Update() {
        // When the menu closes, this component's coroutines are stopped once; reopening it only
        // sets the flag again.
        if (!startLevelMenu.activeSelf && onOff) {
            StopAllCoroutines();

            onOff = false;
        }

        if (startLevelMenu.activeSelf && !onOff) {
            onOff = true;
        }
    }
}
