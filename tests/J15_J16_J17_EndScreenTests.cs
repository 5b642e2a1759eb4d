/*
 * Builds the end-of-sector canvas in code and plays whole sectors into it, checking what a win
 * shows, what each end-screen button loads, the difficulty offers and the rate prompts. EndMenu
 * wires every component onto one canvas and keeps references in the fields. Sector adds the
 * managers a win needs, Play starts a sector at a chosen difficulty and picks up stars, and Won
 * ends it and opens build 5 directly. The asserts read the fields EndMenu filled, so EndMenu must
 * have run for the current end screen before they are used.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J16 End screen, the difficulty menu of J15 and J17 Rate us.
public class J15_J16_J17_EndScreenTests : GameTest
{
    /// <summary>
    /// Three separate sprites so the asserts can tell which one a component set: the normal or hard
    /// difficulty icon, or a lit star.
    /// </summary>
    readonly Sprite normal = MenuScenes.Art(), hard = MenuScenes.Art(), starOn = MenuScenes.Art();
    EndMenuShowScreens screens;
    ShowHideDifficultyMenu difficultyMenu;
    /// <summary>
    /// Reassigned each time EndMenu builds build 5, so after another Won these point at the newest
    /// canvas.
    /// </summary>
    GameObject difficultyPanel, nextButton, newSector, hardUnlocked, insaneUnlocked, rateUs;
    Image icon, background;
    Image[] stars;
    UIChangeText texts;

    // The end screen (build 5) as its canvas holds it.
    void EndMenu()
    {
        var canvas = MenuScenes.Go("EndMenu");
        canvas.AddComponent<FireOnEndMenu>();
        canvas.AddComponent<UITransform>();
        var color = canvas.AddComponent<UIColor>();
        // The tests expect the black background and both difficulty offers hidden at first and
        // shown by EndMenuShowScreens later in the animation.
        screens = canvas.AddComponent<EndMenuShowScreens>();
        (screens.blackBackgroundObject, screens.hardModeOffer, screens.insaneModeOffer) = (MenuScenes.Go("Black", canvas), MenuScenes.Go("Hard", canvas), MenuScenes.Go("Insane", canvas));
        icon = MenuScenes.Img("Difficulty", canvas);
        var image = icon.gameObject.AddComponent<UIChangeImage>();
        (image._normal, image._hard) = (normal, hard);
        // Star i gets starNumaberON = 10 + i, so stars 1, 2 and 3 are expected to play menu sounds
        // 11, 12 and 13 as they light up.
        stars = Enumerable.Range(1, 3).Select(i =>
        {
            var star = MenuScenes.Img("Star" + i, canvas);
            star.gameObject.AddComponent<UIMoveFromSide>();
            var change = star.gameObject.AddComponent<UIChangeStarImage>();
            (change.starNumber, change.starOn, change.starNumaberON) = (i, starOn, 10 + i);
            return star;
        }).ToArray();
        texts = canvas.AddComponent<UIChangeText>();
        (texts.sceneName, texts.attempts, texts.timeSpent, texts.unlockedSector) = (MenuScenes.Txt("a", canvas), MenuScenes.Txt("b", canvas), MenuScenes.Txt("c", canvas), MenuScenes.Txt("d", canvas));
        background = MenuScenes.Img("Background", canvas);
        (background.gameObject.AddComponent<UIColorizeBackground>().uIColor, background.GetComponent<UIColorizeBackground>().image) = (color, background);
        (newSector = MenuScenes.Go("NewSector", canvas)).AddComponent<UIShowImageOnLockedLevel>();
        (hardUnlocked = MenuScenes.Go("HardUnlocked", canvas)).AddComponent<UIUnlockHardMode>();
        (insaneUnlocked = MenuScenes.Go("InsaneUnlocked", canvas)).AddComponent<UIUnlockInsaneMode>();
        nextButton = MenuScenes.Go("Next", canvas);
        // The next button is handed over so it can be hidden on the last sector.
        canvas.AddComponent<LastLevelUIChange>().nextLevelButton = nextButton;
        canvas.AddComponent<PlayEndMenuAnimationUI>();
        MenuScenes.Buttons(canvas);
        difficultyPanel = MenuScenes.Go("DifficultyMenu", canvas);
        difficultyMenu = canvas.AddComponent<ShowHideDifficultyMenu>();
        // The panel that ChangeIndexToReloadLevel opens and HideDifficultyMenu closes.
        difficultyMenu._difficultyMenu = difficultyPanel;
        canvas.AddComponent<CheckIfLockedLevelMenuOpen>();
        (rateUs = MenuScenes.Go("RateUs", canvas)).AddComponent<RateUsScreen>();
    }

    /// <summary>
    /// The win trigger of the current sector, replaced by each Sector call.
    /// </summary>
    Win_Debug win;

    // A sector with what keeps the result of a win.
    void Sector()
    {
        new GameObject("ProgressManager").AddComponent<ProgressManager>();
        new GameObject("WinManager").AddComponent<WinManager>();
        new GameObject("AttemptCounter") { tag = "AttemptCounter" }.AddComponent<AttemptCounter>();
        new GameObject("EndMenuUI").AddComponent<EndMenuUI>();
        win = new GameObject("Win_Debug").AddComponent<Win_Debug>();
    }

    /// <summary>
    /// Sets the difficulty before the sector loads, registers how build 5 is built for when the win
    /// leads there, loads the sector and steps one frame so its components start. It then starts
    /// the game and picks up the given number of stars; Play(23, 1, 3) is sector 03 at normal with
    /// three stars.
    /// </summary>
    void Play(int build, int difficulty, int stars)
    {
        GlobalPrefs.Instance.GlobalDifficult = difficulty;
        UnityHost.AddScene(5, "EndMenu", EndMenu);
        StartScene(build, Sector);
        UnityHost.Step();
        EventManager.OnGameStarted();
        for (int i = 0; i < stars; i++) EventManager.OnPickUpStar(Vector3.zero);
    }

    /// <summary>
    /// Wins with the same star count, then loads build 5 straight away instead of waiting for the
    /// transition, and steps a frame so the end screen fills in its result.
    /// </summary>
    void Won(int build, int difficulty, int stars)
    {
        Play(build, difficulty, stars);
        win.Win(stars);
        StartScene(5, EndMenu);
        UnityHost.Step();
    }

    [Fact]
    public void WinBringsTheEndScreenWithItsResult()
    {
        var sounds = new List<int>();
        EventManager.onPlayMenuSound += sounds.Add;
        bool endMenu = false;
        EventManager.onEndMenu += () => endMenu = true;
        Play(23, 1, 3);
        // A second game start counts a second attempt, which the attempts text later shows as "2".
        EventManager.OnGameStarted();
        // Two seconds of play before the win give the "00:00:02" time text.
        UnityHost.Run(2);
        win.Win(3);
        // The win reaches build 5 on its own within seven seconds of simulated time.
        Assert.True(UnityHost.RunUntil(() => MenuScenes.Active == 5, 7));
        Assert.True(endMenu);
        // Icon, stars and texts are checked 1.1 seconds in; the hard-mode offer is still hidden
        // then and only shows after two more seconds.
        UnityHost.Run(1.1f);
        Assert.True(icon.sprite == normal && stars.All(s => s.sprite == starOn));
        // Only ids above 10 are the star sounds; other menu sounds in the list are ignored.
        Assert.Equal(new[] { 11, 12, 13 }, sounds.Where(s => s > 10));
        Assert.Equal(new[] { "Sector 03", "2", "00:00:02", "Sector 4 unlocked" },
            new[] { texts.sceneName.text, texts.attempts.text, texts.timeSpent.text, texts.unlockedSector.text });
        // Expected background colour for this run at difficulty 1.
        Assert.Equal((Color)new Color32(167, 231, 0, 255), background.color);
        // A first win on sector 03 at normal shows the new-sector and hard-unlocked notes and
        // keeps the next button.
        Assert.True(newSector.activeSelf && hardUnlocked.activeSelf && nextButton.activeSelf);
        Assert.False(insaneUnlocked.activeSelf || screens.hardModeOffer.activeSelf);
        UnityHost.Run(2);
        Assert.True(screens.hardModeOffer.activeSelf && screens.blackBackgroundObject.activeSelf);

        // From build 23 the next level is build 24.
        screens.LoadNextLevel();
        UnityHost.Step();
        Assert.Equal(24, MenuScenes.Active);
        NoScriptErrors();
    }

    [Fact]
    public void EndScreenButtonsLoadWhatTheySay()
    {
        // Collects the shop screens asked for, so the next-level press can be checked to request
        // exactly one FullVersion screen.
        var shop = ShopScreens();
        int buyAll = 0;
        EventManager.onBuyUnlockAllLevels += () => buyAll++;
        Won(26, 1, 2);
        Assert.Equal(2, stars.Count(s => s.sprite == starOn));
        screens.LoadNextLevel(); // sector 07 is not paid for
        Assert.Equal(new[] { ShowInAppScreen.Screen.FullVersion }, shop);

        // Replaying opens the difficulty menu first and sets its static open flag.
        screens.ChangeIndexToReloadLevel();
        Assert.True(difficultyPanel.activeSelf && ShowHideDifficultyMenu.difficultyMenuOpen);
        difficultyMenu.OnBuyUnlockAllLevels();
        Assert.Equal(1, buyAll);
        // Opening the unlock-all offer over the difficulty menu hides the menu; pressing Escape to
        // close the offer brings the menu back.
        EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.UnlockAll);
        difficultyMenu.HideDifficultyMenu();
        Assert.False(difficultyPanel.activeSelf);
        Press(KeyCode.Escape); // closing the offer goes back to the difficulty menu
        Assert.True(difficultyPanel.activeSelf);
        bool changed = false;
        EventManager.onChangeScene += () => changed = true;
        // LoadLevel reloads build 26 and raises onChangeScene.
        difficultyMenu.LoadLevel();
        UnityHost.Step();
        Assert.Equal(26, MenuScenes.Active);
        Assert.True(changed);

        // Each row starts from a fresh win, presses one button and expects the build it loads and
        // the difficulty it leaves set: level menu 3, main menu 2, and hard and insane replays of
        // 26 with difficulty 2 and 3.
        foreach (var (press, build, difficulty) in new (System.Action, int, int)[]
        {
            (() => screens.LoadLevelMenu(), 3, 1), (() => screens.LoadMainMenu(), 2, 1),
            (() => screens.PlayHardMod(), 26, 2), (() => screens.PlayInsaneMod(), 26, 3),
        })
        {
            Won(26, 1, 2);
            press();
            UnityHost.Step();
            Assert.Equal(build, MenuScenes.Active);
            Assert.Equal(difficulty, GlobalPrefs.Instance.GlobalDifficult);
        }
        NoScriptErrors();
    }

    [Fact]
    public void LastSectorAndSpecialOffers()
    {
        Won(20, 2, 3); // sector 19 on hard with 3 stars
        // On the last sector the next button is hidden, the icon shows hard, and of the three
        // notes only insane-unlocked is shown.
        Assert.True(!nextButton.activeSelf && icon.sprite == hard && !newSector.activeSelf && !hardUnlocked.activeSelf && insaneUnlocked.activeSelf);
        // 3.1 seconds is past the point where the offer screens appear.
        UnityHost.Run(3.1f);
        Assert.True(screens.insaneModeOffer.activeSelf);
        Press(KeyCode.Escape);
        Assert.False(screens.insaneModeOffer.activeSelf);
        // With no next sector, the next-level button leads to the main menu, build 2.
        screens.LoadNextLevel();
        UnityHost.Step();
        Assert.Equal(2, MenuScenes.Active);
        Won(22, 1, 3); // sector 02: no offer before sector 03
        UnityHost.Run(3.1f);
        Assert.False(screens.hardModeOffer.activeSelf);
        NoScriptErrors();
    }

    [Fact]
    public void RateDialogOnWin()
    {
        // Unity's bool conversion of popUp turns false once the object is destroyed, which the
        // last assert relies on.
        GameObject popUp = null;
        StartScene(21, () => { Sector(); (popUp = new GameObject("PopUp")).AddComponent<PopUp>(); });
        UnityHost.Step();
        win.Win(1);
        // The win opens the native rating dialog and stops time until it is answered.
        Assert.True(MobileNativeRateUs.Shown != null && Time.timeScale == 0);
        MobileNativeRateUs.Answer(MNDialogResult.RATED);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("play.google.com", UnityHost.OpenedUrl);
        UnityHost.Step();
        Assert.False(popUp);
        NoScriptErrors();
    }

    [Fact]
    public void RateUsScreenRuleAndAnswers()
    {
        // isConnected is still false here, so no rate screen appears.
        Won(26, 1, 1); // offline
        Assert.False(rateUs.activeSelf);
        CheckInternetConnection.isConnected = true; // as CheckInternetConnection finds the device online
        Won(25, 1, 1); // sector 05
        Assert.False(rateUs.activeSelf);
        // Online and on sector 06 the screen shows, where sector 05 did not.
        Won(26, 1, 1);
        Assert.True(rateUs.activeSelf);
        // Later hides the screen and saves "later", which is still there after a relaunch.
        rateUs.GetComponent<RateUsScreen>().LaterButton();
        Assert.False(rateUs.activeSelf);
        Relaunch();
        Assert.Equal("later", PlayerPrefs.GetString("rate"));
        // ResetRateUs in build 0 turns "later" back into "not", so the screen can show again.
        StartScene(0, () => new GameObject("ResetRateUs").AddComponent<ResetRateUs>());
        UnityHost.Step();
        Assert.Equal("not", PlayerPrefs.GetString("rate"));

        CheckInternetConnection.isConnected = true;
        Won(26, 1, 1);
        // Yes opens the store page; the saved answer becomes "yes" and the next win shows no
        // screen.
        rateUs.GetComponent<RateUsScreen>().YesButton();
        Assert.Contains("play.google.com", UnityHost.OpenedUrl);
        Won(26, 1, 1);
        Assert.True(!rateUs.activeSelf && PlayerPrefs.GetString("rate") == "yes");
        NoScriptErrors();
    }
}
