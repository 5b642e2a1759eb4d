/*
 * Tests the main menu built by MainMenu: a canvas of nine menus managed by ShowPanelsUI, with
 * statistics texts on menu 6 and a quit component on menu 7. Shown turns the set of active menus
 * into sorted indices, so each assertion states exactly which screens are up. The tests cover the
 * screen history, Escape handling and scene changes, statistics saved through GlobalPrefs and read
 * back after a relaunch, the launch-count banner with its analytics hits, the intro tweens over
 * time, and the button and decoration effects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J13 Main menu.
public class J13_MainMenuTests : GameTest
{
    ShowPanelsUI panels;
    GameObject[] menus;
    GameStatistics statistics;

    // The main menu: screen 0, sub-screens 1 to 6 (6 statistics), exit screen 7, Greenlight banner 8.
    void MainMenu()
    {
        var canvas = MenuScenes.Go("Canvas");
        // Nine menu objects, indices 0 to 8, which Shown reports by position.
        menus = Enumerable.Range(0, 9).Select(i => MenuScenes.Go("Menu " + i, canvas)).ToArray();
        panels = canvas.AddComponent<ShowPanelsUI>();
        panels.allMenus = menus;
        statistics = menus[6].AddComponent<GameStatistics>();
        (statistics._jumps, statistics._deaths, statistics._time, statistics._distance) = (MenuScenes.Txt("a", menus[6]), MenuScenes.Txt("b", menus[6]), MenuScenes.Txt("c", menus[6]), MenuScenes.Txt("d", menus[6]));
        // Menu 7 carries QuitApplication, whose Quit sets UnityHost.QuitRequested.
        menus[7].AddComponent<QuitApplication>();
    }

    /// <summary>
    /// Indices of the active menus in ascending order, for example { 0, 7 } when the exit screen is
    /// over the main screen.
    /// </summary>
    int[] Shown => Enumerable.Range(0, menus.Length).Where(i => menus[i].activeSelf).ToArray();

    [Fact]
    public void PanelsHistoryExitAndQuit()
    {
        StartScene(2, MainMenu);
        UnityHost.Step();
        panels.ShowOneScreenSlow(3);
        panels.ShowOneScreenQuick(4);
        panels.ShowScreen(5);
        // Both ShowOneScreen calls replace the visible screen, so 3 is gone after 4; ShowScreen
        // adds 5 beside 4.
        Assert.Equal(new[] { 4, 5 }, Shown);
        // MoveBack hides the added screen 5, and each Escape after it steps back through the
        // history: 3, then 0.
        panels.MoveBack();
        Assert.Equal(new[] { 4 }, Shown);
        Press(KeyCode.Escape);
        Assert.Equal(new[] { 3 }, Shown);
        Press(KeyCode.Escape);
        Assert.Equal(new[] { 0 }, Shown);
        // Escape on screen 0 opens the exit screen over it, and a second Escape closes it.
        Press(KeyCode.Escape);
        Assert.Equal(new[] { 0, 7 }, Shown);
        Press(KeyCode.Escape);
        Assert.Equal(new[] { 0 }, Shown);
        // The exit screen is opened once more so that CloseExitScreen can be checked.
        Press(KeyCode.Escape);
        panels.CloseExitScreen();
        Assert.Equal(new[] { 0 }, Shown);
        menus[7].GetComponent<QuitApplication>().Quit();
        Assert.True(UnityHost.QuitRequested);

        panels.LoadLevelMenu();
        UnityHost.Step();
        Assert.Equal(3, MenuScenes.Active);
        StartScene(3, MainMenu);
        panels.LoadMainMenu();
        UnityHost.Step();
        Assert.Equal(2, MenuScenes.Active);
        NoScriptErrors();
    }

    [Fact]
    public void StatisticsAndGreenlight()
    {
        GlobalPrefs prefs = GlobalPrefs.Instance;
        (prefs.Jumps, prefs.Deaths, prefs.TotalDistance, prefs.GameTime, prefs.Launch) = (12, 3, 1234.5f, 3725.4f, 2);
        // Saved and reloaded through Relaunch, so the statistics come from storage and not from
        // memory.
        prefs.Save();
        Relaunch();
        StartScene(2, MainMenu);
        // At launch 2 only the main screen shows.
        Assert.Equal(new[] { 0 }, Shown);
        panels.ShowOneScreenQuick(6);
        // 3725.4 s shows as 01:02:05 (3600 + 120 + 5, the fraction dropped), and 1234.5 shows as
        // 1.23 km; the expected number is formatted the same way, so the decimal separator follows
        // the current culture.
        Assert.Equal(new[] { "12", "3", "01:02:05", $"{1.23:0.00} km" },
            new[] { statistics._jumps.text, statistics._deaths.text, statistics._time.text, statistics._distance.text });

        GlobalPrefs.Instance.Launch = 3;
        // Only the hits recorded after this point are compared.
        int hits = SA.Analytics.Google.Manager.Client.Hits.Count;
        StartScene(2, MainMenu);
        // At launch 3 the banner, menu 8, appears beside the main screen.
        Assert.Equal(new[] { 0, 8 }, Shown);
        panels.GreenLight();
        Assert.Equal(new[] { 0 }, Shown);
        Assert.Equal("https://steamcommunity.com/sharedfiles/filedetails/?id=873559127", UnityHost.OpenedUrl);
        // The analytics actions must come in this order: the banner shown, the button, and the
        // page opened.
        Assert.Equal(new[] { "Banner displayed", "Steam Button", "Open greenlight" }, SA.Analytics.Google.Manager.Client.Hits.Skip(hits).Select(h => h.Action));
        // After another relaunch the banner no longer appears.
        Relaunch();
        StartScene(2, MainMenu);
        Assert.Equal(new[] { 0 }, Shown);
        NoScriptErrors();
    }

    [Fact]
    public void IntroAnimations()
    {
        RectTransform canvas = null, title = null, logo = null, button = null;
        Image fade = null, badge = null;
        StartScene(2, () =>
        {
            var root = MenuScenes.Go("Canvas");
            (canvas = root.GetComponent<RectTransform>()).offsetMax = new Vector2(900, 500);
            root.AddComponent<PlayInitSceneAnimation>();
            root.AddComponent<UITransform>();
            var color = root.AddComponent<UIColor>();
            title = MenuScenes.Go("Title", canvas).GetComponent<RectTransform>();
            // The title's placed position; UIMoveFromSide with Top starts it at y 500, the
            // canvas's offsetMax height, and moves it back here.
            title.localPosition = new Vector3(10, 100);
            var move = title.gameObject.AddComponent<UIMoveFromSide>();
            (move.side, move.delay) = (UIMoveFromSide.Side.Top, 0.1f);
            logo = MenuScenes.Go("Logo", canvas).GetComponent<RectTransform>();
            var rotate = logo.gameObject.AddComponent<UIRotate>();
            (rotate.angels, rotate.delay) = (90, 0.1f);
            button = MenuScenes.Go("Button", canvas).GetComponent<RectTransform>();
            button.gameObject.AddComponent<UIScale>().delay = 0.2f;
            fade = MenuScenes.Img("Fade", canvas);
            var fader = fade.gameObject.AddComponent<UIFadeImageAlpha>();
            (fader.fadeIn, fader.uIColor, fader.delay, fader.ease, fader.animationTime) = (true, color, 0.1f, Tweener.EaseType.EaseInCirc, 0.51f);
            badge = MenuScenes.Img("Badge", canvas);
            badge.gameObject.AddComponent<UISetActiveImage>().delay = 0.3f;
        });
        UnityHost.Step();
        // After one step every element is at its start: the title at the top, the button at scale
        // zero, the badge off, the logo turned 90 degrees, and the fade at alpha 0.
        Assert.True(title.localPosition == new Vector3(10, 500) && button.localScale == Vector3.zero && !badge.enabled);
        Assert.Equal((90f, 0f), (Mathf.Round(logo.rotation.eulerAngles.z), fade.color.a));
        UnityHost.Run(0.25f);
        // At 0.25 s the title is moving, and the badge, with its 0.3 s delay, is still off.
        Assert.True(title.localPosition.y < 500 && !badge.enabled);
        UnityHost.Run(0.5f);
        // At 0.75 s all tweens have ended, including the fade at 0.1 + 0.51 = 0.61 s.
        Assert.True(title.localPosition == new Vector3(10, 100) && button.localScale == Vector3.one && badge.enabled);
        Assert.Equal((0f, 1f), (Mathf.Round(logo.rotation.eulerAngles.z), fade.color.a));
        NoScriptErrors();
    }

    [Fact]
    public void ButtonEffectsAndDecorations()
    {
        PulseButton pulse = null;
        BounceButton bounce = null;
        Image flicker = null;
        GameObject tom = null, norlenor = null, menu = null, cameraObject = null;
        ParticleSystemRenderer particle = null;
        Canvas canvas = null;
        StartScene(2, () =>
        {
            // The camera is tagged MainCamera, and UISetCamera sets it as the canvas's world
            // camera with a plane distance of 12.
            cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
            cameraObject.AddComponent<Camera>();
            canvas = MenuScenes.Go("Canvas").AddComponent<Canvas>();
            canvas.gameObject.AddComponent<UISetCamera>().planeDistance = 12;
            pulse = MenuScenes.Go("Play", canvas).AddComponent<PulseButton>();
            bounce = MenuScenes.Go("Options", canvas).AddComponent<BounceButton>();
            // The background alpha flickers between 0.2 and 0.8.
            var flickering = canvas.gameObject.AddComponent<FlickeringBackgroundUi>();
            flicker = flickering.flickeringImange = MenuScenes.Img("Background", canvas);
            (flickering.time, flickering.fromValue, flickering.toValue) = (new Vector2(0.5f, 0.5f), 0.2f, 0.8f);
            var top = MenuScenes.Go("OnTop", canvas);
            tom = MenuScenes.Go("Tom", top);
            norlenor = MenuScenes.Go("Norlenor", top);
            var random = top.AddComponent<ShowTextOnTopRandom>();
            (random.tomOnTop, random.norlenorOnTop) = (tom, norlenor);
            menu = MenuScenes.Go("Options menu", canvas);
            var particles = MenuScenes.Go("Particles", canvas);
            particle = MenuScenes.Go("Sparks", particles).AddComponent<ParticleSystemRenderer>();
            particles.AddComponent<UIHideParticle>().menuToShowParticle = menu;
        });
        // Exactly one of the two top texts is active.
        Assert.True(canvas.worldCamera == cameraObject.GetComponent<Camera>() && canvas.planeDistance == 12 && tom.activeSelf != norlenor.activeSelf);

        UnityHost.Run(0.25f);
        Assert.True(pulse.transform.localScale != Vector3.one);
        Assert.InRange(flicker.color.a, 0.3f, 0.7f);
        // The particle renderer is on while its menu is active.
        Assert.True(particle.enabled);
        // Pressing freezes the pulse at its current scale and squashes the bounce button to about
        // 1.1 by 0.85.
        pulse.OnPointerDown(new PointerEventData());
        bounce.OnPointerDown(new PointerEventData());
        Vector3 stopped = pulse.transform.localScale;
        UnityHost.Run(0.3f);
        Assert.True(pulse.transform.localScale == stopped);
        Assert.Equal(1.1f, bounce.transform.localScale.x, 1);
        Assert.Equal(0.85f, bounce.transform.localScale.y, 1);
        Assert.InRange(flicker.color.a, 0.7f, 0.8f);
        // Leaving the bounce button returns it to scale 1, and hiding the menu turns the particles
        // off.
        bounce.OnPointerExit(new PointerEventData());
        menu.SetActive(false);
        UnityHost.Run(0.3f);
        Assert.Equal(1f, bounce.transform.localScale.x, 1);
        Assert.False(particle.enabled);
        Assert.InRange(flicker.color.a, 0.3f, 0.7f);
        // Showing the menu again turns the particles back on after a single step.
        menu.SetActive(true);
        UnityHost.Step();
        Assert.True(particle.enabled);
        NoScriptErrors();
    }
}
