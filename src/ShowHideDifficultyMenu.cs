/*
 * Drives the difficulty menu panel and sets the static flags other scripts read to know which menu
 * is open. It listens for EventManager's difficulty-menu, shop-menu and scene-index events and
 * keeps the last announced index. Its LoadLevel button raises the load-scene event, resets the
 * attempt counter, then raises the change-scene event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShowHideDifficultyMenu : MonoBehaviour
{
    // fields
    // Properties
    public static bool difficultyMenuOpen;
    public static bool lockedLevelMenuOpen;

    public GameObject _difficultyMenu;

    private int onChangeSceneIndex; 
    //delegates

    //main class methods
    private void OnEnable()
    {
        EventManager.onDifficultyMenu += OnDifficultyMenu;
        EventManager.onShopingMenu += LockedLevelMenuOpen;
        EventManager.onChangeSceneIndex += OnChangeSceneIndex;
    }

    private void OnDisable()
    {
        EventManager.onDifficultyMenu -= OnDifficultyMenu;
        EventManager.onShopingMenu -= LockedLevelMenuOpen;
        EventManager.onChangeSceneIndex -= OnChangeSceneIndex;
    }

    private void Awake()
    {
        lockedLevelMenuOpen = false;
        // Calls the handler directly instead of raising the event, so ShowPanelsUI does not move
        // back in its history at start.
        OnDifficultyMenu(false);
    }

    // called by button
    public void HideDifficultyMenu()
    {
        // Raises the event, so this panel hides and ShowPanelsUI moves back one screen.
        EventManager.OnDifficultyMenu(false);
    }

    private void OnChangeSceneIndex(int index)
    {
        onChangeSceneIndex = index;
    }

    // called by button
    public void LoadLevel()
    {
        int currentLevelSceneIndex = SceneManager.GetActiveScene().buildIndex;

        // The index comparison only chooses which message to print; loading is the same either
        // way.
        if (currentLevelSceneIndex > 7) // first load level index is "8";
        {
            if (currentLevelSceneIndex == onChangeSceneIndex)
            {
                print("RELOAD");
            }
            else
            {
                print("NEXT LEVEL");
            }
        }

        EventManager.OnLoadScene();
        AttemptCounter.ResetValue();

        EventManager.OnChangeScene();
    }

    // Difficult menu methods

    private void OnDifficultyMenu(bool open)
    {
        difficultyMenuOpen = open;
        if (open)
        {
            _difficultyMenu.SetActive(true);
        }
        else
        {
            _difficultyMenu.SetActive(false);
        }
    }

    public void OnBuyUnlockAllLevels()
    {
        EventManager.OnBuyUnlockAllLevels();
    }

    private void LockedLevelMenuOpen(bool open, ShowInAppScreen.Screen screen)
    {
        // The locked-level flag changes only while the difficulty menu is open; the screen
        // argument is ignored.
        if (difficultyMenuOpen)
        {
            lockedLevelMenuOpen = open;
        }
    }
}
