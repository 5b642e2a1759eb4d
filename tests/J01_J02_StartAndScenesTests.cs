using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J1 App start and J2 Scene changes.
public class J01_J02_StartAndScenesTests : GameTest
{
    static int Active => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void FirstLaunchPlaysTheTutorialIntoSectorOneAndLaterLaunchesGoToTheMainMenu()
    {
        ExampleGame.AddScenes();
        UnityHost.Start(0);
        // The splash scene is still active at 2.5 seconds and has handed on to scene 4 by 2.7.
        UnityHost.Run(2.5f);
        Assert.Equal(0, Active);
        UnityHost.Run(0.2f);
        Assert.Equal(4, Active);
        Assert.Equal(1, GlobalPrefs.Instance.Launch);
        UnityHost.Run(5.1f);
        Assert.Equal(21, Active);
        NoScriptErrors();

        // Relaunch keeps what was saved, so the launch count reads 2 and the tutorial is skipped;
        // the main menu, build 2, is not registered after this relaunch, so the host only records
        // that it was asked for.
        Relaunch();
        ExampleGame.AddScenes();
        UnityHost.Start(0);
        Assert.Equal(2, GlobalPrefs.Instance.Launch);
        Assert.False(GlobalPrefs.Instance.PlayTutorial);
        UnityHost.Run(2.7f);
        Assert.Equal(2, UnityHost.UnbuiltSceneRequested);
    }

    [Fact]
    public void ObjectsMarkedToSurviveOutliveTheLoadAndTheRestGo()
    {
        GameObject kept = null, byIndex = null, plain = null;
        StartScene(0, () =>
        {
            kept = new GameObject("kept");
            kept.AddComponent<DontDestroy>();
            byIndex = new GameObject("menus only");
            byIndex.AddComponent<DontDestroy>();
            byIndex.AddComponent<DestroyIfAcordingToIndex>();
            plain = new GameObject("plain");
        });
        UnityHost.AddScene(2, "Menu", () => { });
        UnityHost.AddScene(21, "Sector", () => { });
        // The first step starts the scene's scripts; the load asked for after it happens during
        // the next step.
        UnityHost.Step();
        EventManager.OnLoadMainMenu(true);
        UnityHost.Step();
        Assert.Equal(2, Active);
        Assert.True(kept && byIndex);
        Assert.False(plain);

        EventManager.OnChangeSceneIndex(21);
        EventManager.OnLoadScene();
        // Two steps pass here before the sector is checked, where the plain index load in the next
        // test is checked after one.
        UnityHost.Step();
        UnityHost.Step();
        Assert.Equal(21, Active);
        Assert.True(kept);
        Assert.False(byIndex);
    }

    [Fact]
    public void ChangeSceneIndexThenLoadSceneLoadsThatBuildWithNewObjects()
    {
        int told = -1;
        EventManager.onChangeSceneIndex += index => told = index;
        GameObject before = null, after = null;
        StartScene(3, () => before = new GameObject("level menu object"));
        UnityHost.AddScene(9, "Sector", () => after = new GameObject("sector object"));
        EventManager.OnChangeSceneIndex(9);
        Assert.Equal(9, told);
        Assert.Equal(3, Active);
        EventManager.OnLoadScene();
        UnityHost.Step();
        Assert.Equal(9, Active);
        Assert.False(before);
        Assert.True(after);
    }

    GameObject pauseMenu;

    /// <summary>
    /// Runs as the build of scene 21 on every load of it, so pauseMenu always holds the newest
    /// scene's pause menu.
    /// </summary>
    void PausableSector()
    {
        pauseMenu = new GameObject("PauseMenu");
        var nextMenu = new GameObject("NextLevelMenu");
        var ui = new GameObject("UI");
        var menu = ui.AddComponent<GameMenuUI>();
        menu._pauseMenu = pauseMenu;
        menu._nextLevelMenu = nextMenu;
        ui.AddComponent<PauseGame>()._nextLevelMenu = nextMenu;
        new GameObject("LevelIsLoaded").AddComponent<LevelIsLoadedScript>();
    }

    [Fact]
    public void SetPauseAfterReloadStartsTheReloadedSectorPausedOnceOnly()
    {
        StartScene(21, PausableSector);
        UnityHost.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);

        EventManager.OnSetPauseAfterReload();
        EventManager.OnChangeSceneIndex(21);
        EventManager.OnLoadScene();
        UnityHost.Run(0.1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pauseMenu.activeSelf);

        // A second reload with no new request runs at full speed with the menu hidden, so the
        // first request was used up.
        EventManager.OnLoadScene();
        UnityHost.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pauseMenu.activeSelf);
        NoScriptErrors();
    }
}
