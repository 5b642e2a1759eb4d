/*
 * The game's event hub. Scripts subscribe to an onX event in OnEnable and leave it in OnDisable;
 * anything raises it through the matching OnX method, which does nothing when no one listens.
 * Scene changes go through here too: OnChangeSceneIndex keeps the build index that OnLoadScene then
 * loads, OnLoadMainMenu and OnLoadLevelMenu load builds 2 and 3, OnLevelReload loads the active
 * scene again after a death. Every load starts the new scene
 * running (Time.timeScale 1), unless OnSetPauseAfterReload asked for it to start paused: the pause
 * then goes through the pause button's path once the loaded level reports OnLevelIsLoaded.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class EventManager
{
    private const int mainMenuBuildIndex = 2;

    private static int sceneIndex;
    private static bool pauseAfterReload;
    private static bool internetConnection;

    #region Scenes
    public static event Action<int> onChangeSceneIndex;
    public static event Action onChangeScene;
    public static event Action onLoadLevelMenu;
    public static event Action onEndMenu;
    public static event Action onLevelIsLoaded;
    public static event Action onGameStarted;
    public static event Action<bool> onLevelReload;
    public static event Action<float> onReloadAfterSec;

    public static void OnChangeSceneIndex(int buildIndexNumber)
    {
        sceneIndex = buildIndexNumber;
        onChangeSceneIndex?.Invoke(buildIndexNumber);
    }

    public static void OnLoadScene()
    {
        LoadScene(sceneIndex);
    }

    // value is true when the start scene asks; the main menu loads either way.
    public static void OnLoadMainMenu(bool value)
    {
        LoadScene(mainMenuBuildIndex);
    }

    public static void OnLoadLevelMenu()
    {
        onLoadLevelMenu?.Invoke();
        LoadScene(PlayerInfo.levelMenuBuildIndex);
    }

    public static void OnSetPauseAfterReload()
    {
        pauseAfterReload = true;
    }

    public static void OnChangeScene()
    {
        onChangeScene?.Invoke();
    }

    public static void OnEndMenu()
    {
        onEndMenu?.Invoke();
    }

    public static void OnLevelIsLoaded()
    {
        onLevelIsLoaded?.Invoke();
        if (pauseAfterReload)
        {
            pauseAfterReload = false;
            OnPauseGameButton();
        }
    }

    public static void OnGameStarted()
    {
        onGameStarted?.Invoke();
    }

    public static void OnLevelReload(bool quickReload)
    {
        onLevelReload?.Invoke(quickReload);
        LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public static void OnReloadAfterSec(float time)
    {
        onReloadAfterSec?.Invoke(time);
    }

    private static void LoadScene(int buildIndex)
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(buildIndex);
    }
    #endregion

    #region Player
    public static event Action<bool> onPlayerJump;
    public static event Action onPlayerBigJump;
    public static event Action onPlayerLanding;
    public static event Action onPlayerStartFalling;
    public static event Action<bool> onPlayerIsOnWehicle;
    public static event Action<int> onPlayerDeath;
    public static event Action<Vector3> onEnemyPosition;
    public static event Action<float, Tweener.EaseType> onPlayerStopMove;
    public static event Action<OnWin> onPlayerWin;
    public static event Action onStartWinAnim;
    public static event Action onPlayerIsTeleported;
    public static event Action<Vector3> onPickUpStar;
    public static event Action onCoinCollected;
    public static event Action onNewRecord;
    public static event Action onNewLevelUnlocked;
    public static event Action onHardUnlocked;
    public static event Action onInsaneUnlocked;

    public static void OnPlayerJump(bool repeated)
    {
        onPlayerJump?.Invoke(repeated);
    }

    public static void OnPlayerBigJump()
    {
        onPlayerBigJump?.Invoke();
    }

    public static void OnPlayerLanding()
    {
        onPlayerLanding?.Invoke();
    }

    public static void OnPlayerStartFalling()
    {
        onPlayerStartFalling?.Invoke();
    }

    public static void OnPlayerIsOnWehicle(bool onBoat)
    {
        onPlayerIsOnWehicle?.Invoke(onBoat);
    }

    public static void OnPlayerDeath(int number)
    {
        onPlayerDeath?.Invoke(number);
    }

    public static void OnEnemyPosition(Vector3 position)
    {
        onEnemyPosition?.Invoke(position);
    }

    public static void OnPlayerStopMove(float time, Tweener.EaseType ease)
    {
        onPlayerStopMove?.Invoke(time, ease);
    }

    public static void OnPlayerWin(OnWin onWin)
    {
        onPlayerWin?.Invoke(onWin);
    }

    public static void OnStartWinAnim()
    {
        onStartWinAnim?.Invoke();
    }

    public static void OnPlayerIsTeleported()
    {
        onPlayerIsTeleported?.Invoke();
    }

    public static void OnPickUpStar(Vector3 pos)
    {
        onPickUpStar?.Invoke(pos);
    }

    public static void OnCoinCollected()
    {
        onCoinCollected?.Invoke();
    }

    public static void OnNewRecord()
    {
        onNewRecord?.Invoke();
    }

    public static void OnNewLevelUnlocked()
    {
        onNewLevelUnlocked?.Invoke();
    }

    public static void OnHardUnlocked()
    {
        onHardUnlocked?.Invoke();
    }

    public static void OnInsaneUnlocked()
    {
        onInsaneUnlocked?.Invoke();
    }
    #endregion

    #region Effects and sounds
    public static event Action<float, float> onCameraShake;
    public static event Action<bool, float, Color, float> onFadeImage;
    public static event Action<int> onPlayMenuSound;
    public static event Action<bool> onAudioMaster;

    public static void OnCameraShake(float amount, float time)
    {
        onCameraShake?.Invoke(amount, time);
    }

    public static void OnFadeImage(bool fadeIn, float time, Color color, float fromValue)
    {
        onFadeImage?.Invoke(fadeIn, time, color, fromValue);
    }

    public static void OnPlayMenuSound(int soundNum)
    {
        onPlayMenuSound?.Invoke(soundNum);
    }

    public static void OnAudioMaster(bool isPlaying)
    {
        onAudioMaster?.Invoke(isPlaying);
    }
    #endregion

    #region Menus
    public static event Action<bool> onPauseGame;
    public static event Action onPauseGameButton;
    public static event Action<bool> onDifficultyMenu;
    public static event Action<int> onDifficultChange;
    public static event Action<bool, bool> onLockedButtons;
    public static event Action onAboutScreen;

    public static void OnPauseGame(bool pause)
    {
        onPauseGame?.Invoke(pause);
    }

    public static void OnPauseGameButton()
    {
        onPauseGameButton?.Invoke();
    }

    public static void OnDifficultyMenu(bool open)
    {
        onDifficultyMenu?.Invoke(open);
    }

    public static void OnDifficultChange(int number)
    {
        onDifficultChange?.Invoke(number);
    }

    public static void OnLockedButtons(bool hardLocked, bool insaneLocked)
    {
        onLockedButtons?.Invoke(hardLocked, insaneLocked);
    }

    public static void OnAboutScreen()
    {
        onAboutScreen?.Invoke();
    }
    #endregion

    #region Shop and adverts
    public static event Action<bool, ShowInAppScreen.Screen> onShopingMenu;
    public static event Action onBuyDisableAds;
    public static event Action onBuyUnlockAllLevels;
    public static event Action onBuyFullVersion;
    public static event Action<bool> onDisableAds;
    public static event Action<bool> onUnlockAllLevels;
    public static event Action<bool> onFullVersion;
    public static event Action onShowDisableAdsScreen;
    public static event Action<bool> onShowAdMobBanner;
    public static event Action<bool> onFireVideoAd;
    public static event Action onResetAdverTimer;

    public static void OnShopingMenu(bool open, ShowInAppScreen.Screen screen)
    {
        onShopingMenu?.Invoke(open, screen);
    }

    public static void OnBuyDisableAds()
    {
        onBuyDisableAds?.Invoke();
    }

    public static void OnBuyUnlockAllLevels()
    {
        onBuyUnlockAllLevels?.Invoke();
    }

    public static void OnBuyFullVersion()
    {
        onBuyFullVersion?.Invoke();
    }

    public static void OnDisableAds(bool disable)
    {
        onDisableAds?.Invoke(disable);
    }

    public static void OnUnlockAllLevels(bool unlock)
    {
        onUnlockAllLevels?.Invoke(unlock);
    }

    public static void OnFullVersion(bool unlock)
    {
        onFullVersion?.Invoke(unlock);
    }

    public static void OnShowDisableAdsScreen()
    {
        onShowDisableAdsScreen?.Invoke();
    }

    public static void OnShowAdMobBanner(bool displayBanner)
    {
        onShowAdMobBanner?.Invoke(displayBanner);
    }

    public static void OnFireVideoAd(bool fire)
    {
        onFireVideoAd?.Invoke(fire);
    }

    public static void OnResetAdverTimer()
    {
        onResetAdverTimer?.Invoke();
    }
    #endregion

    #region Game services
    public static event Action<string> onUnlockAchievement;
    public static event Action<string, int> onIncrementAchievement;
    public static event Action<string, int> onSubmitScoreLeaderBoard;

    public static void OnUnlockAchievement(string id)
    {
        onUnlockAchievement?.Invoke(id);
    }

    public static void OnIncrementAchievement(string id, int number)
    {
        onIncrementAchievement?.Invoke(id, number);
    }

    public static void OnSubmitScoreLeaderBoard(string leaderboardId, int score)
    {
        onSubmitScoreLeaderBoard?.Invoke(leaderboardId, score);
    }

    // No script listens for the connection state; it is only kept.
    public static void OnInternetConnection(bool connected)
    {
        internetConnection = connected;
    }
    #endregion
}
