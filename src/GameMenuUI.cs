/*
 * Controls the in-game menus. On pause events it shows or hides the pause menu and sets
 * Time.timeScale, and it sends Google Analytics event hits for menu buttons. For the next-level
 * button it chooses between the full-version store, a locked next-level panel and the difficulty
 * menu, using unlock state cached from LockedLevels in Awake and refreshed when onUnlockAllLevels
 * fires. Most other public methods are button handlers that raise EventManager events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SA.Analytics.Google;

public class GameMenuUI : MonoBehaviour {

    public GameObject _pauseMenu;
    public GameObject _nextLevelMenu;

    private int currentSceneBuildIndex;
    private int lastUnlockedLevelIndex;
    private bool allLevelsAreBought;

    private void Awake() {
        int levelID = LevelsList.Instance.GetSceneID(currentSceneBuildIndex);

        _nextLevelMenu.SetActive(false);
        _pauseMenu.SetActive(false);

        LockedLevels locked = LockedLevels.Instance;
        allLevelsAreBought = locked.AllLevelsUnlocked;
        lastUnlockedLevelIndex = locked.LockedLevelBuildIndex;

        // Build index of the running scene, used by the reload and next-level handlers.
        currentSceneBuildIndex = SceneManager.GetActiveScene().buildIndex;
    }

    private void Start () {

    }

    private void OnEnable() {
        EventManager.onPauseGame += OnPauseGame;
        EventManager.onUnlockAllLevels += OnUnlockAllLevels;
    }

    private void OnDisable() {
        EventManager.onPauseGame -= OnPauseGame;
        EventManager.onUnlockAllLevels -= OnUnlockAllLevels;
    }

    /// <summary>
    /// Pausing sets timeScale to 0, which zeroes Time.deltaTime and halts scaled-time waits;
    /// unpausing restores 1.
    /// </summary>
    private void OnPauseGame(bool pause) {
        if (pause) {
            SA.Analytics.Google.Manager.Client.SendEventHit("Pause Menu", "Show Pause Menu", MainGameInfo.levelName, 0, true);
            _pauseMenu.SetActive(true);
            Time.timeScale = 0.0f;
        }
        else {
            SA.Analytics.Google.Manager.Client.SendEventHit("Pause Menu", "Hide Pause Menu", MainGameInfo.levelName, 0, true);
            _pauseMenu.SetActive(false);
            Time.timeScale = 1;
        }
    }

    public void OpenDifficultyMenu() {
        EventManager.OnDifficultyMenu(true);
    }

    public void CloseDifficultyMenu() {
        EventManager.OnDifficultyMenu(false);
    }

    /// <summary>
    /// Broadcasts the current scene's index so that listeners treat it as the level to replay.
    /// </summary>
    public void ChangeIndextToRealodLevel() {
        EventManager.OnChangeSceneIndex(currentSceneBuildIndex);
    }

    // LEVEL MENU BUTTON FUNCTION

    public void LoadNextLevelDiffMenu() {
        SA.Analytics.Google.Manager.Client.SendEventHit("Pause Menu", "Load next level button", MainGameInfo.levelName, 0, true);

        // If LockedLevels reports that the following scene requires payment, the full-version
        // store screen opens and nothing else happens.
        int sceneNumber = LevelsList.Instance.NextSceneBuildIndex(currentSceneBuildIndex);
        if (LockedLevels.Instance.PayToContinue_CompareBuildIndex(sceneNumber)) {
            EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.FullVersion);
            return;
        }

        // Compares level IDs rather than build indices; e.g. with current ID 3, last unlocked ID 3
        // and not everything bought, the locked panel is shown, otherwise the next scene index is
        // broadcast and the difficulty menu opens.
        int currentLevelNumber = LevelsList.Instance.GetSceneID(currentSceneBuildIndex);
        int lastUnlockedLevelNumber = LevelsList.Instance.GetSceneID(lastUnlockedLevelIndex);

        if (currentLevelNumber >= lastUnlockedLevelNumber && !allLevelsAreBought) {
            ShowNextLevelMenu();
        } else {
            EventManager.OnChangeSceneIndex(sceneNumber);
            OpenDifficultyMenu();
        }
    }

    public void ShowNextLevelMenu() {
        _nextLevelMenu.SetActive(true);
    }

    public void HideNextLevelMenu() {
        _nextLevelMenu.SetActive(false);
    }

    public void LoadLevelMenu() {
        SA.Analytics.Google.Manager.Client.SendEventHit("Pause Menu", "Load level menu button", MainGameInfo.levelName, 0, true);
        EventManager.OnLoadLevelMenu();
    }

    public void PlayMenuSounds(int number) {
        EventManager.OnPlayMenuSound(number);
    }

    public void BuyButton() {
        SA.Analytics.Google.Manager.Client.SendEventHit("Pause Menu", "Shop button", MainGameInfo.levelName, 0, true);
        EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.ShopScreen);
    }

    private void OnUnlockAllLevels(bool unlock) {
        if (unlock) {
            LockedLevels locked = LockedLevels.Instance;
            // Only the last unlocked index is re-read; allLevelsAreBought keeps the value cached
            // in Awake.
            lastUnlockedLevelIndex = locked.LockedLevelBuildIndex;
        } else {
        }
    }

    public void Buy_UnlockAllLelvelsDisableAds() {
        EventManager.OnBuyUnlockAllLevels();
    }

    public void Buy_DisableAds() {
        EventManager.OnBuyDisableAds();
    }
}
