/*
 * The game's event hub. Scripts subscribe to an onX event in OnEnable and leave it in OnDisable;
 * anything raises it through the matching OnX method, which does nothing when no one listens.
 * Events that no script raises (onAudioMaster, onBuyFullVersion, onShowDisableAdsScreen) have none.
 * Scene changes go through here too: OnChangeSceneIndex keeps the build index that OnLoadScene then
 * loads, OnLoadMainMenu and OnLoadLevelMenu load builds 2 and 3, OnLevelReload loads the active
 * scene again after a death. Every load starts the new scene
 * running (Time.timeScale 1), unless OnSetPauseAfterReload asked for it to start paused: the pause
 * then goes through the pause button's path once the loaded level reports OnLevelIsLoaded.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Every member is static, so sceneIndex and pauseAfterReload outlive each scene load. A handler
/// added to an event stays in its invocation list until it is removed, even after the object that
/// added it is destroyed.
/// </summary>
public static class EventManager
{
    /// <summary>
    /// LevelsList keeps its own 2 for the same menu, which it returns after the last sector. If
    /// only one of them changes, OnLoadMainMenu and the end of the last sector load different
    /// scenes.
    /// </summary>
    private const int mainMenuBuildIndex = 2;

    /// <summary>
    /// Starts at 0, so OnLoadScene before any OnChangeSceneIndex loads build 0. After that it holds
    /// the last index given, e.g. 12 after OnChangeSceneIndex(12), until the next call.
    /// </summary>
    private static int sceneIndex;
    /// <summary>
    /// A one-shot flag: setting it twice before a load still pauses only once, because
    /// OnLevelIsLoaded clears it on the first report.
    /// </summary>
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
        // The index is stored before listeners run, so a handler that calls OnLoadScene from
        // inside this event already loads the new index.
        sceneIndex = buildIndexNumber;
        if (onChangeSceneIndex != null) onChangeSceneIndex(buildIndexNumber);
    }

    public static void OnLoadScene()
    {
        // Must follow OnChangeSceneIndex to reach the intended target. GetLoadingTIme's Reload
        // makes both calls in that order with the active build index, so it loads the same scene
        // again.
        LoadScene(sceneIndex);
    }

    // fromStartScene is true when the start scene asks; the main menu loads either way.
    public static void OnLoadMainMenu(bool fromStartScene)
    {
        LoadScene(mainMenuBuildIndex);
    }

    public static void OnLoadLevelMenu()
    {
        // Listeners run before LoadScene is called, so they still see the scene being left as the
        // active one.
        if (onLoadLevelMenu != null) onLoadLevelMenu();
        LoadScene(PlayerInfo.levelMenuBuildIndex);
    }

    public static void OnSetPauseAfterReload()
    {
        pauseAfterReload = true;
    }

    public static void OnChangeScene()
    {
        if (onChangeScene != null) onChangeScene();
    }

    public static void OnEndMenu()
    {
        if (onEndMenu != null) onEndMenu();
    }

    public static void OnLevelIsLoaded()
    {
        if (onLevelIsLoaded != null) onLevelIsLoaded();
        // Listeners of onLevelIsLoaded run first. The flag is cleared before OnPauseGameButton, so
        // a pause handler that reports the level loaded again does not pause a second time.
        if (pauseAfterReload)
        {
            pauseAfterReload = false;
            OnPauseGameButton();
        }
    }

    public static void OnGameStarted()
    {
        if (onGameStarted != null) onGameStarted();
    }

    public static void OnLevelReload(bool quickReload)
    {
        // Listeners learn of the reload and of quickReload first. The target is the build index
        // active at the time of the call, so a death in build 12 loads build 12.
        if (onLevelReload != null) onLevelReload(quickReload);
        LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public static void OnReloadAfterSec(float time)
    {
        if (onReloadAfterSec != null) onReloadAfterSec(time);
    }

    private static void LoadScene(int buildIndex)
    {
        // Reset before every load so that a scene left at scale 0, e.g. paused, does not start
        // frozen. A paused start comes only through OnLevelIsLoaded.
        Time.timeScale = 1f;
        // Unity carries out this load later in the frame, not within the call, so code after any
        // OnLoad or OnLevelReload call still runs in the old scene.
        SceneManager.LoadScene(buildIndex);
    }
    #endregion

    #region Player
    /// <summary>
    /// Each OnX below passes the caller's arguments on unchanged and returns nothing, so no
    /// listener can veto the event or send back a reply.
    /// </summary>
    public static event Action<bool> onPlayerJump;
    public static event Action onPlayerBigJump;
    public static event Action onPlayerLanding;
    public static event Action onPlayerStartFalling;
    public static event Action<bool> onPlayerIsOnVehicle;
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
        if (onPlayerJump != null) onPlayerJump(repeated);
    }

    public static void OnPlayerBigJump()
    {
        if (onPlayerBigJump != null) onPlayerBigJump();
    }

    public static void OnPlayerLanding()
    {
        if (onPlayerLanding != null) onPlayerLanding();
    }

    public static void OnPlayerStartFalling()
    {
        if (onPlayerStartFalling != null) onPlayerStartFalling();
    }

    public static void OnPlayerIsOnVehicle(bool onBoat)
    {
        if (onPlayerIsOnVehicle != null) onPlayerIsOnVehicle(onBoat);
    }

    public static void OnPlayerDeath(int number)
    {
        // The number reaches listeners unchanged; the example host prints it as "death n", one
        // line per raise.
        if (onPlayerDeath != null) onPlayerDeath(number);
    }

    public static void OnEnemyPosition(Vector3 position)
    {
        if (onEnemyPosition != null) onEnemyPosition(position);
    }

    public static void OnPlayerStopMove(float time, Tweener.EaseType ease)
    {
        if (onPlayerStopMove != null) onPlayerStopMove(time, ease);
    }

    public static void OnPlayerWin(OnWin onWin)
    {
        if (onPlayerWin != null) onPlayerWin(onWin);
    }

    public static void OnStartWinAnim()
    {
        if (onStartWinAnim != null) onStartWinAnim();
    }

    public static void OnPlayerIsTeleported()
    {
        if (onPlayerIsTeleported != null) onPlayerIsTeleported();
    }

    public static void OnPickUpStar(Vector3 pos)
    {
        // Vector3 is a struct, so each listener gets its own copy of the star position.
        if (onPickUpStar != null) onPickUpStar(pos);
    }

    public static void OnCoinCollected()
    {
        if (onCoinCollected != null) onCoinCollected();
    }

    public static void OnNewRecord()
    {
        if (onNewRecord != null) onNewRecord();
    }

    public static void OnNewLevelUnlocked()
    {
        if (onNewLevelUnlocked != null) onNewLevelUnlocked();
    }

    public static void OnHardUnlocked()
    {
        if (onHardUnlocked != null) onHardUnlocked();
    }

    public static void OnInsaneUnlocked()
    {
        if (onInsaneUnlocked != null) onInsaneUnlocked();
    }
    #endregion

    #region Effects and sounds
    public static event Action<float, float> onCameraShake;
    public static event Action<bool, float, Color, float> onFadeImage;
    public static event Action<int> onPlayMenuSound;
    public static event Action<bool> onAudioMaster;

    public static void OnCameraShake(float amount, float time)
    {
        if (onCameraShake != null) onCameraShake(amount, time);
    }

    public static void OnFadeImage(bool fadeIn, float time, Color color, float fromValue)
    {
        if (onFadeImage != null) onFadeImage(fadeIn, time, color, fromValue);
    }

    public static void OnPlayMenuSound(int soundNum)
    {
        if (onPlayMenuSound != null) onPlayMenuSound(soundNum);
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
        if (onPauseGame != null) onPauseGame(pause);
    }

    public static void OnPauseGameButton()
    {
        // The deferred pause from OnLevelIsLoaded comes through here, so its listeners cannot tell
        // it from a press of the pause button; onPauseGame is not raised on that path.
        if (onPauseGameButton != null) onPauseGameButton();
    }

    public static void OnDifficultyMenu(bool open)
    {
        if (onDifficultyMenu != null) onDifficultyMenu(open);
    }

    public static void OnDifficultChange(int number)
    {
        if (onDifficultChange != null) onDifficultChange(number);
    }

    public static void OnLockedButtons(bool hardLocked, bool insaneLocked)
    {
        if (onLockedButtons != null) onLockedButtons(hardLocked, insaneLocked);
    }

    public static void OnAboutScreen()
    {
        if (onAboutScreen != null) onAboutScreen();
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
    public static event Action onResetAdvertTimer;

    public static void OnShopingMenu(bool open, ShowInAppScreen.Screen screen)
    {
        if (onShopingMenu != null) onShopingMenu(open, screen);
    }

    public static void OnBuyDisableAds()
    {
        if (onBuyDisableAds != null) onBuyDisableAds();
    }

    public static void OnBuyUnlockAllLevels()
    {
        if (onBuyUnlockAllLevels != null) onBuyUnlockAllLevels();
    }

    public static void OnDisableAds(bool disable)
    {
        // The flag goes both ways: listeners hear of a revoke (false) as well as a grant (true)
        // through the same event.
        if (onDisableAds != null) onDisableAds(disable);
    }

    public static void OnUnlockAllLevels(bool unlock)
    {
        // As with OnDisableAds, false reports that the unlock was taken back.
        if (onUnlockAllLevels != null) onUnlockAllLevels(unlock);
    }

    public static void OnFullVersion(bool unlock)
    {
        if (onFullVersion != null) onFullVersion(unlock);
    }

    public static void OnShowAdMobBanner(bool displayBanner)
    {
        if (onShowAdMobBanner != null) onShowAdMobBanner(displayBanner);
    }

    public static void OnFireVideoAd(bool fire)
    {
        if (onFireVideoAd != null) onFireVideoAd(fire);
    }

    public static void OnResetAdvertTimer()
    {
        if (onResetAdvertTimer != null) onResetAdvertTimer();
    }
    #endregion

    #region Game services
    /// <summary>
    /// Ids are plain strings passed on unchanged; nothing here checks that an id exists on the
    /// service.
    /// </summary>
    public static event Action<string> onUnlockAchievement;
    public static event Action<string, int> onIncrementAchievement;
    public static event Action<string, int> onSubmitScoreLeaderBoard;

    public static void OnUnlockAchievement(string id)
    {
        if (onUnlockAchievement != null) onUnlockAchievement(id);
    }

    public static void OnIncrementAchievement(string id, int number)
    {
        // The step count is passed as given, zero and negative included; nothing here checks it.
        if (onIncrementAchievement != null) onIncrementAchievement(id, number);
    }

    public static void OnSubmitScoreLeaderBoard(string leaderboardId, int score)
    {
        if (onSubmitScoreLeaderBoard != null) onSubmitScoreLeaderBoard(leaderboardId, score);
    }

    // No script listens for the connection state; it is only kept.
    public static void OnInternetConnection(bool connected)
    {
        internetConnection = connected;
    }
    #endregion
}
