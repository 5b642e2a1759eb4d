/*
 * Tests the in-level pause menu, the next-level and difficulty menus, and the how-to-play overlay,
 * each in a scene started through GameTest.StartScene with a builder that wires up the components.
 * The builders keep their components in fields, and each test then drives those components by
 * direct calls, by simulated key presses or through EventManager events. Checks use
 * Time.timeScale, which objects are active, which sprite was chosen, and the events each test
 * subscribes to. Progress comes from LockedLevels and purchases from
 * UM_InAppPurchaseManager.Purchased, so the next-sector test depends on the order of its unlocks
 * and scene starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J11 Pause menu and J12 How to play.
public class J11_J12_PauseMenuTests : GameTest
{
    GameMenuUI menu;
    PauseGame pause;
    FirePause pauseButton;
    ShowHideDifficultyMenu difficultyMenu;
    ChangeDifficulPause difficultyIcons;
    GameObject pauseMenu, nextMenu, difficultyPanel, nextButton;
    /// <summary>
    /// Three separate art objects, so Assert.Same can tell which difficulty icon was chosen.
    /// </summary>
    readonly Sprite normal = MenuScenes.Art(), hard = MenuScenes.Art(), insane = MenuScenes.Art();

    // The sector's menu canvas: pause button and menu, next-level menu, difficulty menu.
    void Sector()
    {
        var ui = MenuScenes.Go("GameMenuUI");
        pauseMenu = MenuScenes.Go("PauseMenu", ui);
        nextMenu = MenuScenes.Go("NextLevelMenu", ui);
        difficultyPanel = MenuScenes.Go("DifficultyMenu", ui);
        // The next-level button sits inside the pause menu, where HideNextLevelButton shows or
        // hides it.
        nextButton = MenuScenes.Go("NextLevelButton", pauseMenu);
        menu = ui.AddComponent<GameMenuUI>();
        (menu._pauseMenu, menu._nextLevelMenu) = (pauseMenu, nextMenu);
        (pause = ui.AddComponent<PauseGame>())._nextLevelMenu = nextMenu;
        (difficultyMenu = ui.AddComponent<ShowHideDifficultyMenu>())._difficultyMenu = difficultyPanel;
        ui.AddComponent<HideNextLevelButton>().nextLevelButton = nextButton;
        difficultyIcons = pauseMenu.AddComponent<ChangeDifficulPause>();
        difficultyIcons.icons = MenuScenes.Img("Icon", pauseMenu);
        (difficultyIcons.normal, difficultyIcons.hard, difficultyIcons.insane) = (normal, hard, insane);
        // The pause button is a child of the canvas, and its FirePause is the entry point the
        // tests call to pause.
        pauseButton = MenuScenes.Go("PauseButton", ui).AddComponent<FirePause>();
    }

    [Fact]
    public void PauseAndResume()
    {
        var banner = new List<bool>();
        // Logs each banner show or hide request, in order.
        EventManager.onShowAdMobBanner += banner.Add;
        StartScene(21, Sector);
        UnityHost.Run(0.5f);
        pauseButton.PauseGame();
        Assert.True(Time.timeScale == 0 && pauseMenu.activeSelf);
        Assert.Equal(new[] { true }, banner);
        // With timeScale at 0, Time.time must not advance across a full second of host time.
        float time = Time.time;
        UnityHost.Run(1);
        Assert.Equal(time, Time.time);

        pause.UnPause();
        // Resuming takes at least one step, since timeScale is still 0 right after UnPause; it
        // must reach 1 within 0.2 s.
        UnityHost.Step();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UnityHost.RunUntil(() => Time.timeScale == 1f, 0.2f));
        Assert.False(pauseMenu.activeSelf);
        Assert.Equal(new[] { true, false }, banner);

        // Escape pauses when nothing is open, and a second Escape resumes with the same short
        // delay.
        Press(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Press(KeyCode.Escape);
        Assert.True(UnityHost.RunUntil(() => Time.timeScale == 1f, 0.2f));
        NoScriptErrors();
    }

    [Fact]
    public void EscapeRestartLevelMenuAndDifficulty()
    {
        StartScene(22, Sector);
        UnityHost.Step();
        menu.OpenDifficultyMenu();
        Assert.True(difficultyPanel.activeSelf);
        // Escape closes the difficulty panel first; the next Escape closes the next-level menu
        // without pausing.
        Press(KeyCode.Escape);
        Assert.False(difficultyPanel.activeSelf);
        menu.ShowNextLevelMenu();
        Press(KeyCode.Escape);
        Assert.False(nextMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // With no menu left open, Escape opens the pause menu, whose icon shows the default normal
        // difficulty.
        Press(KeyCode.Escape);
        Assert.True(pauseMenu.activeSelf);
        Assert.Same(normal, difficultyIcons.icons.sprite);
        difficultyIcons.ChangeDifficult(3);
        GameObject before = pauseMenu;
        // Marks the current scene for reload; LoadLevel then reloads scene 22.
        menu.ChangeIndextToRealodLevel();
        difficultyMenu.LoadLevel();
        UnityHost.Step();
        // !before holds because the old menu object was destroyed by the reload, and time runs
        // again.
        Assert.True(MenuScenes.Active == 22 && !before && Time.timeScale == 1);
        Assert.Equal(3, GlobalPrefs.Instance.GlobalDifficult);
        pauseButton.PauseGame();
        // After the reload, pausing shows the insane icon for the saved difficulty of 3.
        Assert.Same(insane, difficultyIcons.icons.sprite);

        menu.LoadLevelMenu();
        UnityHost.Step();
        Assert.True(MenuScenes.Active == 3 && Time.timeScale == 1);
        NoScriptErrors();
    }

    [Fact]
    public void NextSectorOpenPaidAndLast()
    {
        var shop = ShopScreens();
        int chosen = 0;
        EventManager.onChangeSceneIndex += index => chosen = index;
        StartScene(21, Sector);
        // Progress has not been unlocked yet, so the next-level menu stays open and no difficulty
        // panel appears.
        menu.LoadNextLevelDiffMenu(); // sector 02 not won yet
        Assert.True(nextMenu.activeSelf && !difficultyPanel.activeSelf);
        menu.HideNextLevelMenu();

        LockedLevels.Instance.UnlockLevel(); // sector 01 won on normal
        StartScene(21, Sector);
        menu.LoadNextLevelDiffMenu();
        // Once unlocked, the next sector's build index, 22, is sent through onChangeSceneIndex and
        // the difficulty panel opens.
        Assert.True(chosen == 22 && difficultyPanel.activeSelf);
        difficultyMenu.LoadLevel();
        UnityHost.Step();
        Assert.Equal(22, MenuScenes.Active);

        // The unlock is made while scene 26 is active, and the scene is then restarted so the menu
        // reads the new progress.
        StartScene(26, Sector); // sector 06 won: sector 07 is open but not paid for
        LockedLevels.Instance.UnlockLevel();
        StartScene(26, Sector);
        Assert.True(nextButton.activeSelf);
        menu.LoadNextLevelDiffMenu();
        // Without the purchase, asking for the next sector opens only the full-version shop
        // screen.
        Assert.Equal(new[] { ShowInAppScreen.Screen.FullVersion }, shop);
        Assert.False(difficultyPanel.activeSelf);

        UM_InAppPurchaseManager.Purchased.Add(InAppManager.fullVersionString); // bought earlier
        // The shop objects are added this time, and the 0.1 s run below lets them start before the
        // next sector is requested.
        StartScene(26, () => { Sector(); Shop(); });
        UnityHost.Run(0.1f);
        menu.LoadNextLevelDiffMenu();
        // With the purchase present, the next index sent is 8.
        Assert.True(chosen == 8 && difficultyPanel.activeSelf);

        StartScene(20, Sector); // sector 19, the last
        Assert.False(nextButton.activeSelf);
        NoScriptErrors();
    }

    // The shop's billing check and product setter.
    static void Shop()
    {
        var shop = MenuScenes.Go("InAppManager");
        var inApp = shop.AddComponent<InAppManager>();
        (inApp.disabaleAds_GO, inApp.unlockAll_GO, inApp.fullVersion_GO) = (MenuScenes.Go("a", shop), MenuScenes.Go("b", shop), MenuScenes.Go("c", shop));
        Button Button() => MenuScenes.Go("button", shop).AddComponent<Button>();
        (inApp.disableAds_button, inApp.unlockLevlesDisableAds_button, inApp.fullVersion_button) = (Button(), Button(), Button());
        var product = shop.AddComponent<SetProduct>();
        (product.adCollony, product.adMob, product.adCanvas) = (MenuScenes.Go("g", shop), MenuScenes.Go("h", shop), MenuScenes.Go("i", shop));
    }

    HowToPlay howTo;
    Image overlay;
    AudioSource music;

    void HowToPlaySector()
    {
        // The music object is tagged Music, and its AudioSource is the one the tests check for
        // pause and resume.
        var musicObject = new GameObject("Music") { tag = "Music" };
        music = musicObject.AddComponent<AudioSource>();
        musicObject.AddComponent<MusicManager>();
        new GameObject("LevelIsLoaded").AddComponent<LevelIsLoadedScript>();
        new GameObject("AttemptCounter").AddComponent<AttemptCounter>();
        var canvas = MenuScenes.Go("HowToPlay");
        var color = canvas.AddComponent<UIColor>();
        howTo = canvas.AddComponent<HowToPlay>();
        howTo.button = MenuScenes.Go("CloseButton", canvas);
        howTo.background_GO = MenuScenes.Go("Background", canvas);
        howTo.bannerHowToPlay_GO = MenuScenes.Go("Banner", canvas);
        // The background and the banner each get their own Image and a UIFadeImageAlpha that fades
        // in.
        foreach (GameObject part in new[] { howTo.background_GO, howTo.bannerHowToPlay_GO })
        {
            var fade = part.AddComponent<UIFadeImageAlpha>();
            (fade.fadeIn, fade.uIColor, fade.image) = (true, color, part.AddComponent<Image>());
        }
        overlay = howTo.background_GO.GetComponent<Image>();
    }

    [Fact]
    public void HowToPlayShowsAndCloses()
    {
        // Recording starts here so that its pause and resume can be asserted.
        Everyplay.StartRecording();
        StartScene(21, HowToPlaySector);
        EventManager.OnGameStarted(); // the first attempt starts running
        // The overlay is still hidden at 0.9 s but shown by 1.1 s, and it stops time.
        UnityHost.Run(0.9f);
        Assert.False(howTo.background_GO.activeSelf);
        UnityHost.Run(0.2f);
        Assert.True(howTo.background_GO.activeSelf && howTo.button.activeSelf && Time.timeScale == 0);
        Assert.True(music.isPaused && Everyplay.IsPaused());
        UnityHost.Run(0.6f);
        // The fade reaches full alpha while timeScale is 0.
        Assert.Equal(1f, overlay.color.a);

        // Closing resumes the recording at once, but time stays stopped until the reverse fade
        // ends: it is mid-fade at 0.3 s and finished by 0.6 s.
        howTo.PlayAnimationReverse();
        Assert.False(Everyplay.IsPaused());
        UnityHost.Run(0.3f);
        Assert.Equal(0f, Time.timeScale);
        Assert.InRange(overlay.color.a, 0.01f, 0.99f);
        UnityHost.Run(0.3f);
        Assert.True(Time.timeScale == 1 && music.isPlaying && !howTo.gameObject.activeSelf);
        NoScriptErrors();
    }

    [Fact]
    public void HowToPlayRule()
    {
        // Each case is a difficulty, a number of attempts started, and whether the overlay should
        // appear 1.1 s later.
        foreach (var (difficulty, attempts, shows) in new[] { (1, 2, false), (2, 1, false), (1, 5, true) })
        {
            GlobalPrefs.Instance.GlobalDifficult = difficulty;
            StartScene(21, HowToPlaySector);
            for (int i = 0; i < attempts; i++) EventManager.OnGameStarted();
            UnityHost.Run(1.1f);
            Assert.Equal(shows, howTo.background_GO.activeSelf);
            // A shown overlay stops time; otherwise time keeps running.
            Assert.Equal(shows ? 0f : 1f, Time.timeScale);
        }
        // The last case leaves the overlay open, and a pause event must hide it.
        EventManager.OnPauseGame(true);
        Assert.False(howTo.gameObject.activeSelf);
        NoScriptErrors();
    }
}
