/*
 * Runs the end-of-level menu using the static results that WinManager holds for the finished
 * level. Awake hides the offer panels and sends an "End Menu Loaded" analytics hit tagged with the
 * sector label. Start may schedule an offer after 3 seconds: a 3-star win on normal offers hard
 * mode, and a 3-star win on hard offers insane mode, if that tier is not yet completed. The button
 * handlers work through EventManager: each sets the target scene index first, then loads it, or
 * opens the difficulty or shop menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using SA.Analytics.Google;

public class EndMenuShowScreens : MonoBehaviour
{
    // Special offer when passing with 3 stars.
    // The game will check if locked levels are not locked and 
    // will show this and go on.
    public GameObject blackBackgroundObject;
    public GameObject hardModeOffer;
    public GameObject insaneModeOffer;

    bool advertDisabled;
    LockedLevels lockedLevels;
    string levelName;

    void Awake()
    {
        lockedLevels = LockedLevels.Instance;
        // The label is sceneID minus 7 with no zero padding. For example, sceneID 12 gives "Sector
        // 5".
        levelName = string.Format("Sector {0}", WinManager.sceneID - 7);
        Manager.Client.SendEventHit("End Menu", "End Menu Loaded", levelName, 0, true);

        HideSpecialOffer();
    }

    void Start()
    {
        // Scene ids below 10, which are sectors below 3 under the same offset, never get an offer.
        if (WinManager.sceneID < 10)
            return;

        // Both conditions are checked separately, but one difficulty value can match only one of
        // them.
        if (WinManager.difficulty == 1 && WinManager.stars == 3)
        {
            StartCoroutine(ShowSpecialOffer_Coroutine(true));
        }
        if(WinManager.difficulty == 2 && WinManager.stars == 3)
        {
            StartCoroutine(ShowSpecialOffer_Coroutine(false));
        }
    }

    IEnumerator ShowSpecialOffer_Coroutine(bool hardMode)
    {
        LevelPrefs prefsHard = new LevelPrefs(WinManager.buildIndex, 2);
        LevelPrefs prefsInsane = new LevelPrefs(WinManager.buildIndex, 3);
        // WaitForSeconds counts scaled time, so the offer appears only after 3 seconds of unpaused
        // time.
        yield return new WaitForSeconds(3f);

        if (hardMode)
        {
            // The offer is shown only when LevelCompleted for the offered difficulty reads 0.
            if (prefsHard.LevelCompleted == 0)
            {
                hardModeOffer.SetActive(true);
                blackBackgroundObject.SetActive(true);
                
            }
        }
        else
        {
            if (prefsInsane.LevelCompleted == 0)
            {
                insaneModeOffer.SetActive(true);
                blackBackgroundObject.SetActive(true);
            }
        }
    }

    void Update()
    {
        // In case someone changes screen or quits the game.
        if (Input.GetButtonDown("Cancel"))
        {
            // Cancel hides whichever offer panel is open.
            if (hardModeOffer.activeSelf)
            {
                hardModeOffer.SetActive(false);
            }

            if (insaneModeOffer.activeSelf)
            {
                insaneModeOffer.SetActive(false);
            }
        }
    }

    public void LoadNextLevel()
    {
        Manager.Client.SendEventHit("End Menu", "Continue Button", levelName, 0, true);
        int nextSceneIndex = WinManager.buildIndex;
        // The next build index leads to one of three outcomes: the full-version shop if that index
        // needs payment, the main menu if it falls below the first level index, or loading that
        // scene otherwise.
        int changeSceneIndex = LevelsList.Instance.NextSceneBuildIndex(nextSceneIndex);
        // If a player did not bought full version the game will direct him to in-app screen.
        if(LockedLevels.Instance.PayToContinue_CompareBuildIndex(changeSceneIndex))
            EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.FullVersion);
        // If this is one of the extra scenes he will be brought back to main menu.
        else if (changeSceneIndex < PlayerInfo.firstLevelBuildIndex)
            LoadMainMenu();
        else
        {
            // Else he will move to a new scene.
            ChangeSceneIndex(changeSceneIndex);
            // The index is set before both events, so the scene change and the load use the new
            // index.
            EventManager.OnChangeScene();
            EventManager.OnLoadScene();
        }
    }

    public void ChangeIndexToReloadLevel()
    {
        Manager.Client.SendEventHit("End Menu", "Reaload Button", levelName, 0, true);
        int indexToReload = WinManager.buildIndex;
        ChangeSceneIndex(indexToReload);
        // A reload does not load directly; it sets the index and opens the difficulty menu so the
        // player picks a mode first.
        EventManager.OnDifficultyMenu(true);
    }

    public void LoadLevelMenu()
    {
        Manager.Client.SendEventHit("End Menu", "Load Level menu Button", levelName, 0, true);
        int levelMenuIndex = PlayerInfo.levelMenuBuildIndex;
        ChangeSceneIndex(levelMenuIndex);
        LoadScene();
    }

    public void ShowButton(GameObject button)
    {
        button.SetActive(true);
    }

    public void HideButton(GameObject button)
    {
        button.SetActive(false);
    }

    public void ChangeSceneIndex(int sceneIndex)
    {
        EventManager.OnChangeSceneIndex(sceneIndex);
    }

    public void LoadScene()
    {
        EventManager.OnLoadScene();
    }

    public void BuyButton()
    {
        EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.ShopScreen);
    }

    public void ChangeDifficult(int number)
    {
        EventManager.OnDifficultChange(number);
    }

    public void LoadMainMenu()
    {
        EventManager.OnLoadMainMenu(false);
    }

    public void PlayHardMod()
    {
        Manager.Client.SendEventHit("End Menu", "Play Hard mod Button", levelName, 0, true);
        int indexToReload = WinManager.buildIndex;
        ChangeSceneIndex(indexToReload);
        // The difficulty change and the attempt reset happen before LoadScene, so the reloaded
        // level starts in hard mode with a fresh count. PlayInsaneMod follows the same order with
        // difficulty 3.
        EventManager.OnDifficultChange(2);
        AttemptCounter.ResetValue();
        LoadScene();
    }

    public void PlayInsaneMod()
    {
        Manager.Client.SendEventHit("End Menu", "Play Insane mod Button", levelName, 0, true);
        int indexToReload = WinManager.buildIndex;
        ChangeSceneIndex(indexToReload);
        EventManager.OnDifficultChange(3);
        AttemptCounter.ResetValue();
        LoadScene();
    }

    /// <summary>
    /// Awake calls this so the dark backdrop and both offers always start hidden.
    /// </summary>
    public void HideSpecialOffer()
    {
        blackBackgroundObject.SetActive(false);
        hardModeOffer.SetActive(false);
        insaneModeOffer.SetActive(false);
    }
    
}
