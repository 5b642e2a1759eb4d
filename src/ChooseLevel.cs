/*
 * Sets up one level tile in the level-select menu from a LevelInfo built for levelBuildIndex.
 * Awake creates the LevelInfo, hands it the tile's Image components, and copies its difficulty
 * into the public diff field. In Start the tile picks its difficulty badge sprite, hides the
 * locked and pay images, then lights stars or hides elements according to the icon state. Last, a
 * level flagged PlayToContinue has its button disabled and the pay image shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChooseLevel : MonoBehaviour
{
    public int levelBuildIndex;
    public GameObject levelIcon;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject difficulty;
    public GameObject lockedIcon;
    public GameObject starsBG;
    public GameObject payToContinueImage;

    public Sprite starOn;
    public Sprite defaultImage;
    public Sprite normal;
    public Sprite hard;
    public Sprite insane;

    int lastLockedLevel;
    int _currentPage;

    [HideInInspector]
    public int diff;

    LevelInfo levelInfo;

    void Awake()
    {
        levelInfo = new LevelInfo(levelBuildIndex);
        levelInfo.difficulty = difficulty.GetComponent<Image>();
        levelInfo.star1 = star1.GetComponent<Image>();
        levelInfo.star2 = star2.GetComponent<Image>();
        levelInfo.star3 = star3.GetComponent<Image>();
        levelInfo.lockedIcon = lockedIcon.GetComponent<Image>();

        // This is set in Awake because ChangeBGColor reads diff from its own Start, and every
        // Awake in a loaded scene runs before any Start.
        diff = levelInfo.Difficult;
    }

    void Start()
    {
       
        switch (levelInfo.Difficult)
        {
            case 1:
                levelInfo.difficulty.sprite = normal;
                break;
            case 2:
                levelInfo.difficulty.sprite = hard;
                break;
            case 3:
                levelInfo.difficulty.sprite = insane;
                break;
            default:
                levelInfo.difficulty.sprite = defaultImage;
                break;
        }

        // Both overlays are reset before the switch, so only the Locked state and the
        // PlayToContinue check turn them back on.
        lockedIcon.SetActive(false);
        payToContinueImage.SetActive(false);
        levelInfo.difficulty.enabled = true;
        switch (levelInfo.Icon)
        {
            // A finished level with no star state keeps the star sprites that the prefab already
            // has.
            case LevelInfo.IconState.LevelFinished:
                break;
            case LevelInfo.IconState.OneStar:
                levelInfo.star1.sprite = starOn;
                break;
            case LevelInfo.IconState.TwoStars:
                levelInfo.star1.sprite = starOn;
                levelInfo.star2.sprite = starOn;
                break;
            case LevelInfo.IconState.ThreeStars:
                levelInfo.star1.sprite = starOn;
                levelInfo.star2.sprite = starOn;
                levelInfo.star3.sprite = starOn;
                break;
            // A locked tile hides its stars, star background and level icon, and shows only the
            // lock.
            case LevelInfo.IconState.Locked:
                lockedIcon.SetActive(true);
                star1.SetActive(false);
                star2.SetActive(false);
                star3.SetActive(false);
                starsBG.SetActive(false);
                levelIcon.SetActive(false);
                break;
            case LevelInfo.IconState.LevelNotFinished:
                star1.SetActive(false);
                star2.SetActive(false);
                star3.SetActive(false);
                starsBG.SetActive(false);
                break;
        }

        // This runs after the icon-state switch, so it applies even to locked tiles. It disables
        // the Button component but leaves the GameObject active.
        if (levelInfo.PlayToContinue)
        {
            Button levelButton = levelIcon.gameObject.GetComponent<Button>();
            levelButton.enabled = false;
            payToContinueImage.SetActive(true);
        }

    }   
}
