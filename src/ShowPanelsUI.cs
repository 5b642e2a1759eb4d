using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShowPanelsUI : MonoBehaviour
{
    // fields
    // Properties
    // all menus Panel;
    public GameObject[] allMenus;

    // history container
    private Stack<int> history;

    private bool connectedToPlayServices;
    private GlobalPrefs _globalPrefs;

    // advert
    private bool advertDisabled;

    //delegates

    //main class methods
    private void OnEnable()
    {
        EventManager.onDifficultyMenu += OnDifficultyMenu;
    }
    private void OnDisable()
    {
        EventManager.onDifficultyMenu -= OnDifficultyMenu;
    }

    private void Awake()
    {
        history = GetStack(7);
        ShowOneScreenQuick(0);

        _globalPrefs = GlobalPrefs.Instance;
        connectedToPlayServices = _globalPrefs.ConnectedPlay;
        if (Time.time < 7)
        {
            SetGreenLight();
        }
    }

    private void OnDestroy()
    {

    }

    // update for esc key
    private void Update()
    {
        if (Input.GetButtonDown("Cancel") && !AdMobBannerManager.buyAdMobPanelOpen)
        {
            if (ShowInAppScreen.buyMenuOpen)
            {
                return;
            }
            // if "unlock all levels menu open" return to difficulty menu
            if (ShowHideDifficultyMenu.lockedLevelMenuOpen)
            {
                EventManager.OnDifficultyMenu(true);
            }
            else
            {
                int exitScreen = 7;
                int baseScreen = 0;

                EscapeButton(exitScreen, baseScreen);
            }
        }
    }


    // button method called
    public void LoadLevelMenu()
    {
        int levelMenuIndex = PlayerInfo.levelMenuBuildIndex;

        ChangeSceneIndex(levelMenuIndex);
        LoadScene();
    }


    private void EscapeButton(int exitScreen, int baseScreen)
    {
        if (history.Count > 2)
        {
            MoveBack();
        }
        else if (history.Count == 2)
        {
            if (exitScreen >= allMenus.Length)
            {
                EventManager.OnLoadMainMenu(false);
            }
            else
            {
                // show exit screen
                allMenus[exitScreen].SetActive(true);
                // pop last screen
                history.Pop();
            }
        }
        else
        {
            // exit screen hide
            allMenus[exitScreen].SetActive(false);
            // base screen to history
            history.Push(baseScreen);
        }
    }
    // create Stack
    private Stack<int> GetStack(int lastLevelMenu)
    {
        Stack<int> returnStack = new Stack<int>();
        returnStack.Push(lastLevelMenu);
        return returnStack;
    }

    // button method called
    // load main manu
    public void LoadMainMenu()
    {
        int mainMenuIndex = 2;

        ChangeSceneIndex(mainMenuIndex);
        LoadScene();
    }


    // Oreintisched on menu (Main Menu, Options)
    // he can go back to previous 
    // Methods for OnClick UI events
    public void ShowOneScreenQuick(int menuIndex)
    {
        ShowOneMenu(menuIndex);
        history.Push(menuIndex);
    }

    // Methods for OnClick UI events
    public void ShowOneScreenSlow(int menuIndex)
    {
        ShowOneMenu(menuIndex);
        history.Push(menuIndex);
    }

    // Methods for OnClick UI events
    // used for Back button
    public void MoveBack()
    { 
        history.Pop(); // dismiss current screen,
        int index = history.Peek();
        ShowOneMenu(index);
    }

    // Methods for OnClick UI events
    public void ShowScreen(int menuIndex)
    {
        allMenus[menuIndex].SetActive(true);
        history.Push(menuIndex);
    }

    // activate button
    // button method called
    public void ShowButton(GameObject button)
    {
        button.SetActive(true);
    }

    // deactivate button
    // button method called
    public void HideButton(GameObject button)
    {
        button.SetActive(false);
    }

    private void HideAllMenus()
    {
        for (int i = 0; i < allMenus.Length; i++)
        {
            if (allMenus[i].activeSelf)
            {
                allMenus[i].SetActive(false);
            }
        }
    }

    private void HideAllMenus(int menuIndex)
    {
        for(int i=0; i < allMenus.Length; i++)
        {
            if (allMenus[i].activeSelf)
            {
                if(i == menuIndex)
                {
                    continue;
                }
                allMenus[i].SetActive(false);
            }
        }
    }

    private void ShowOneMenu(int menuIndex)
    {
        HideAllMenus(menuIndex);
        allMenus[menuIndex].SetActive(true);
    }

    #region REGION level and screen loaders
    // button method called
    public void ChangeSceneIndex(int sceneIndex)
    {
        EventManager.OnChangeSceneIndex(sceneIndex);
    }

    // button method called
    public void LoadScene()
    {
        EventManager.OnLoadScene();
    }
    #endregion

    #region REGION in-app purchasing
    public void BuyButton()
    {
        EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.ShopScreen);
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Open Shop button", MainGameInfo.language);
    }

    ///<summary>
    ///opens "unlock all levels" menu
    ///</summary>
    public void BuyButton_UnlockAll()
    {
        EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.UnlockAll);
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Unlock all button", MainGameInfo.language);
    }

    ///<summary>
    ///opens "remove ads" menu
    ///</summary>
    public void BuyButton_FullVersion()
    {
        EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.FullVersion);
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Full version button", MainGameInfo.language);
    }

    ///<summary>
    ///proceed with buying "unlock all levels"
    ///</summary>
    public void TryToBuyUnlockLevels()
    {
        EventManager.OnBuyUnlockAllLevels();
    }
    #endregion


    // button method called
    public void ChangeDifficult(int number)
    {
        EventManager.OnDifficultChange(number); // to player preferens class
    }


    // side menu methods

    /// <summary>
    /// connect player to play services
    /// </summary>
    public void ConnectPlayService()
    {
        connectedToPlayServices = !connectedToPlayServices;
        if (connectedToPlayServices)
        {
            Singleton<UM_GameServiceManager>.Instance.Connect();
        }
        else
        {
            Singleton<UM_GameServiceManager>.Instance.Disconnect();
        }
    }

    /// <summary>
    /// show achivments
    /// </summary>
    public void ShowAchievements()
    {
        Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Show achievements button", MainGameInfo.language);
    }

    /// <summary>
    /// show leaderboards
    /// </summary>
    public void ShowLeaderboards()
    {
        Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Show leaderboards button", MainGameInfo.language);
    }
    /// <summary>
    /// FOR TESTING PURPOSE
    /// show specific leaderboards
    /// </summary>
    public void ShowLeaderboard(string id)
    {
        Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI(id);
    }

    /// <summary>
    /// try to run advert video
    /// </summary>
    public void RunAdVideo()
    {
        EventManager.OnFireVideoAd(false);
    }

    /// <summary>
    /// disable ads
    /// </summary>
    public void DisableAds()
    {
    }

    private void OnDifficultyMenu(bool open)
    {
        if (!open)
        {
            MoveBack();
        }
    }

    /// <summary>
    /// close main manu exit screen
    /// </summary>
    public void CloseExitScreen()
    {
        allMenus[7].SetActive(false);
        history.Push(0);
    }

    #region Region social media call methods
    /// <summary>
    /// open facebook web page of developers
    /// </summary>
    public void OpenFacebookWebPage()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Facebook Button", MainGameInfo.language);
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    /// <summary>
    /// opens twiter web page of developers
    /// </summary>
    public void OpenTwiterWebPage()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Twitter Button", MainGameInfo.language);
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    /// <summary>
    /// opens web page of developers
    /// </summary>
    public void OpenYoutubeWebPage()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Youtube Button", MainGameInfo.language);
        Application.OpenURL("https://www.youtube.com/examplestudio");
    }

    public void ShareGame()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Share Game Button", MainGameInfo.language);
        UM_ShareUtility.ShareMedia("Save Dash", "Check out this game. https://play.google.com/store/apps/details?id=com.example.dash ");
    }

    public void EmailUs()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Email us Button", MainGameInfo.language);
        UM_ShareUtility.SendMail("Save Dash", "Hello Example Studio team,", "dash@examplestudio.example");
    }

    public void OpenSteamWebPage()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("Buttons", "Steam Button", MainGameInfo.language);
        Application.OpenURL("https://steamcommunity.com/sharedfiles/filedetails/?id=873559127");
    }

    // greenlight
    private void SetGreenLight()
    {
        if (allMenus.Length < 9)
        {
            return;
        }

        if (!_globalPrefs.Greenlight && _globalPrefs.Launch >= 3)
        {
            SA.Analytics.Google.Manager.Client.SendEventHit("Greenlight", "Banner displayed", MainGameInfo.language);
            ShowScreen(8);
        }
    }

    public void GreenLight()
    {
        _globalPrefs.Greenlight = true;
        _globalPrefs.Save();
        MoveBack();
        OpenSteamWebPage();
        SA.Analytics.Google.Manager.Client.SendEventHit("Greenlight", "Open greenlight", MainGameInfo.language);
    }

    #endregion
}
