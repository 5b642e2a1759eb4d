/*
 * Exercises the game-service integrations (achievements, leaderboards, sign-in, analytics, replay
 * recording, the internet check, and share and mail) against the services' recorded state. The
 * constructor registers 31 achievement ids and one leaderboard, and Dispose clears them again
 * through reflection. A test either Launches scene 0 with a persistent services object and then
 * Loads later scenes, or builds one scene directly. Results are read as achievement steps and
 * states, the board score, opened UIs, analytics hits compared as pipe-joined strings, recordings,
 * and share and mail records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Hit = SA.Analytics.Google.Client.EventHit;
using Mail = UM_ShareUtility.Mail;
using Object = UnityEngine.Object;

// J23-J29: achievements, leaderboards, sign-in, analytics, replay recording, internet check, share.
public class J23_to_J29_ServicesTests : GameTest, IDisposable
{
    static GooglePlayManager Play => Singleton<GooglePlayManager>.Instance;
    static UM_GameServiceManager Services => Singleton<UM_GameServiceManager>.Instance;
    static IReadOnlyList<Hit> Hits => SA.Analytics.Google.Manager.Client.Hits;
    /// <summary>
    /// Finds an achievement by its two-digit padded id, so Ach(5) looks up ACHIEVEMENT_ID_05.
    /// Single throws if the id is missing or defined twice.
    /// </summary>
    static GPAchievement Ach(int n) => Play.Achievements.Single(a => a.Id == $"ACHIEVEMENT_ID_{n:00}");
    /// <summary>
    /// Reads the player's score on the only defined board; Single throws if more than one board is
    /// defined.
    /// </summary>
    static long BoardScore => Play.LeaderBoards.Single().CurrentPlayerScore.LongScore;
    /// <summary>
    /// Flattens a hit into category|action|label|value|interaction so that whole hit lists can be
    /// compared as strings.
    /// </summary>
    static string Text(Hit h) => $"{h.Category}|{h.Action}|{h.Label}|{h.Value}|{h.InteractionHit}";
    /// <summary>
    /// Skips the first count hits so that hits from earlier tests and steps are ignored.
    /// </summary>
    static string[] HitsSince(int count) => Hits.Skip(count).Select(Text).ToArray();

    public J23_to_J29_ServicesTests()
    {
        // The game's ids as the Play Console would hold them, with no progress yet.
        for (int i = 1; i <= 31; i++) GooglePlayManager.DefineAchievement($"ACHIEVEMENT_ID_{i:00}");
        GooglePlayManager.DefineLeaderBoard(LeaderboardsList.master_of_traps, "Master of traps");
    }

    /// <summary>Takes the ids off the service again, as other tests expect to declare their own.</summary>
    public void Dispose()
    {
        // Clears every non-public static dictionary on GooglePlayManager. The as-cast leaves
        // fields that are not dictionaries untouched.
        foreach (var field in typeof(GooglePlayManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            (field.GetValue(null) as System.Collections.IDictionary)?.Clear();
    }

    /// <summary>
    /// Makes the component and adds DontDestroy to its object so that it survives later scene
    /// loads.
    /// </summary>
    static void Persistent<T>() where T : Component => Make<T>().gameObject.AddComponent<DontDestroy>();

    /// <summary>Launches the app: scene 0 with the services kept across scenes.</summary>
    static void Launch(Action more = null)
    {
        // The services object and the two persistent managers are created in scene 0 so that they
        // exist through every later Load. The extra Step lets their startup run before the test
        // continues.
        StartScene(0, () =>
        {
            var services = new GameObject("Services");
            services.AddComponent<DontDestroy>();
            services.AddComponent<GameServiceManager>();
            services.AddComponent<AchievementsManager>();
            services.AddComponent<LeaderBoardsManager>();
            services.AddComponent<AnalyticsTest>();
            services.AddComponent<LaunchCounter>();
            services.AddComponent<Everyplay>();
            services.AddComponent<EveryPlayManager>();
            Persistent<WinManager>();
            Persistent<AttemptCounter>();
            more?.Invoke();
        });
        UnityHost.Step();
    }

    static void Load(int index, Action build = null)
    {
        // Registers the scene before loading it; with no builder the scene is empty. The index is
        // announced, the load is requested, and one step lets the new scene's components start.
        UnityHost.AddScene(index, "Scene " + index, build ?? (() => { }));
        EventManager.OnChangeSceneIndex(index);
        EventManager.OnLoadScene();
        UnityHost.Step();
    }

    /// <summary>Loads the example's sector at <paramref name="build"/> with the per-sector service parts.</summary>
    static void LoadSector(int build) => Load(build, () =>
    {
        // Adds to the example sector the per-sector service parts the tests observe. PauseGame is
        // given a next-level menu object.
        ExampleGame.BuildSector();
        Make<AchievementsProgressManager>();
        Make<LeaderboardsProgress>();
        Make<LevelsAnalytics>();
        Make<LevelIsLoadedScript>();
        Make<EndMenuUI>();
        Make<PauseGame>()._nextLevelMenu = new GameObject("NextLevelMenu");
    });

    /// <summary>Runs the sector, jumping the saw and the gap (or not), until it is won or the player dies.</summary>
    static bool PlaySector(bool jump = true)
    {
        // Handlers are attached only for this run and removed afterwards, so flags from one run
        // cannot leak into the next.
        bool won = false, died = false;
        Action<OnWin> onWin = _ => won = true;
        Action<int> onDeath = _ => died = true;
        EventManager.onPlayerWin += onWin;
        EventManager.onPlayerDeath += onDeath;
        PlayExampleSector(() => won || died, jump);
        // Releases mouse button 0 so that the next run starts with nothing held.
        Input.SetMouseButton(0, false);
        EventManager.onPlayerWin -= onWin;
        EventManager.onPlayerDeath -= onDeath;
        return won;
    }

    /// <summary>
    /// Loads scene 2 with a canvas of eight menus, the panel switcher and the service buttons. It
    /// returns three icons: the images on the achievements and leaderboards buttons, then the
    /// sign-in image.
    /// </summary>
    static Image[] MainMenu(out ShowPanelsUI panels)
    {
        ShowPanelsUI p = null;
        Image[] icons = null;
        Load(2, () =>
        {
            var ui = new GameObject("Canvas");
            for (int i = 0; i < 8; i++) Make<RectTransform>("Menu " + i, ui);
            p = ui.AddComponent<ShowPanelsUI>();
            p.allMenus = Enumerable.Range(0, 8).Select(i => ui.transform.GetChild(i).gameObject).ToArray();
            var buttons = ui.AddComponent<GameServicesBUttons>();
            buttons.playServices = Make<RectTransform>("PlayServices", ui).gameObject;
            Make<Button>("Achievements", buttons.playServices).gameObject.AddComponent<Image>();
            Make<Button>("Leaderboards", buttons.playServices).gameObject.AddComponent<Image>();
            buttons.playServiceButtonImage = Make<Image>("SignIn", ui);
            icons = buttons.playServices.GetComponentsInChildren<Image>().Append(buttons.playServiceButtonImage).ToArray();
        });
        panels = p;
        return icons;
    }

    /// <summary>
    /// Lit means every icon is plain white and the first two, which carry Buttons, are enabled. The
    /// signed-out look is checked elsewhere as alpha below 0.5 with those buttons disabled.
    /// </summary>
    static bool Lit(Image[] icons) => icons.All(i => i.color.Equals(Color.white)) && icons.Take(2).All(i => i.GetComponent<Button>().enabled);

    // ---- J23 achievements ----

    [Fact]
    public void J23_WinningSector04WithOneStarUnlocksItsAchievementAndCountsTheSectorOnceAcrossLaunches()
    {
        Launch();
        LoadSector(24);
        Assert.True(PlaySector());
        Assert.Equal(GPAchievementState.STATE_UNLOCKED, Ach(13).State);
        // One win moves achievement 28's counter by one while achievements 5 and 2 stay at zero.
        Assert.Equal((0, 1, 0), (Ach(5).CurrentSteps, Ach(28).CurrentSteps, Ach(2).CurrentSteps));

        // After a relaunch the same win must leave the counters unchanged, so the record of
        // counted sectors outlives the launch.
        Relaunch();
        Launch();
        LoadSector(24);
        Assert.True(PlaySector());
        Assert.Equal((0, 1), (Ach(5).CurrentSteps, Ach(28).CurrentSteps));
        NoScriptErrors();
    }

    [Fact]
    public void WinsRaiseTheIdsOfTheirSectorStarsAndDifficultyOnlyWhileConnectedAndCountEachSectorOnce()
    {
        var raised = new List<string>();
        // Records each raised id by what follows its 15-character prefix, so ACHIEVEMENT_ID_21
        // becomes 21. Increments are marked with a leading plus.
        EventManager.onUnlockAchievement += id => raised.Add(id.Substring(15));
        EventManager.onIncrementAchievement += (id, n) => raised.Add("+" + id.Substring(15));
        StartScene(3, () => Make<AchievementsProgressManager>());
        string Win(int sector, int stars, int difficulty)
        {
            raised.Clear();
            // The sceneID is the sector number plus 7, so Win(6, …) reports scene 13.
            EventManager.OnPlayerWin(new OnWin { sceneID = sector + 7, stars = stars, difficutly = difficulty });
            return string.Join(" ", raised);
        }
        // Nothing is raised before Services.Connect.
        Assert.Equal("", Win(6, 2, 1));
        Services.Connect();
        Assert.Equal("21 +28", Win(6, 2, 1)); // stars count only on a three-star win
        // Repeating the win raises the unlock again but no second increment, because each sector
        // is counted once.
        Assert.Equal("21", Win(6, 2, 1));
        Assert.Equal("+28", Win(4, 2, 1));
        Assert.Equal("+05", Win(4, 3, 1));
        Assert.Equal("", Win(4, 3, 1));
        Assert.Equal("+05 +02 +28", Win(1, 3, 1));
        Assert.Equal("13", Win(4, 1, 0));
        Assert.Equal("10 22 +28", Win(10, 2, 1));
        Assert.Equal("11 15 +29", Win(12, 1, 2));
        Assert.Equal("26 12 +07 +31 +30", Win(14, 3, 3));
        Assert.Equal("+04 +30", Win(7, 2, 3));
        Assert.Equal("+28", Win(19, 1, 1)); // the last sector has its place in AchPrefs too
        NoScriptErrors();
    }

    [Fact]
    public void DeathsAndTheAboutScreenReachTheServiceWhileConnectedAndAnUnlockedAchievementTakesNoMore()
    {
        Launch();
        Load(3, () => Make<AchievementsProgressManager>());
        // Four deaths with three causes. The sum of 3 shows that they add only the two steps to
        // achievement 8 and the one to achievement 9.
        EventManager.OnPlayerDeath(12);
        EventManager.OnPlayerDeath(12);
        EventManager.OnPlayerDeath(4);
        EventManager.OnPlayerDeath(9);
        // Creating the about-screen component unlocks achievement 1. A later increment on it
        // leaves its steps at zero.
        var about = Make<FireOnAboutScreenEvent>("About");
        Assert.Equal((2, 1), (Ach(8).CurrentSteps, Ach(9).CurrentSteps));
        Assert.Equal(3, Play.Achievements.Sum(a => a.CurrentSteps));
        Assert.Equal(GPAchievementState.STATE_UNLOCKED, Ach(1).State);
        EventManager.OnIncrementAchievement(AchievementsList.check_About_screen, 1);
        Assert.Equal(0, Ach(1).CurrentSteps);

        // After disconnecting, deaths no longer reach the service.
        Services.Disconnect();
        EventManager.OnPlayerDeath(12);
        Assert.Equal(2, Ach(8).CurrentSteps);
        NoScriptErrors();
    }

    // ---- J24 leaderboards ----

    [Fact]
    public void J24_AWinSubmitsItsScoreToTheBoard()
    {
        Launch();
        LoadSector(21);
        Assert.True(PlaySector());
        // One win submits a score of 1 to the board.
        Assert.Equal(1, BoardScore);
        NoScriptErrors();
    }

    [Fact]
    public void ScoresAndTheServicesViewsGoThroughOnlyWhileConnectedAndTheButtonsSendTheirHits()
    {
        // Starting signed out, a win submits nothing and neither panel opens a service UI until
        // Connect.
        GlobalPrefs.Instance.ConnectedPlay = false;
        Launch();
        Load(3, () => Make<LeaderboardsProgress>());
        EventManager.OnPlayerWin(new OnWin());
        Assert.Equal(0, BoardScore);
        MainMenu(out ShowPanelsUI panels);
        int hits = Hits.Count;
        panels.ShowAchievements();
        panels.ShowLeaderboards();
        Assert.Empty(Services.OpenedUIs);
        Services.Connect();
        panels.ShowAchievements();
        panels.ShowLeaderboards();
        Assert.Equal(new[] { "achievements", "leaderboards" }, Services.OpenedUIs);
        Assert.Equal(new[] { "Show achievements button", "Show leaderboards button" }, Hits.Skip(hits).Select(h => h.Action).Distinct());
        // Four presses, two before Connect and two after, give four hits, so each button press is
        // logged even while signed out.
        Assert.Equal(4, Hits.Count - hits);
        // Only the submission to the defined board changes BoardScore, which takes the later value
        // 3.
        EventManager.OnSubmitScoreLeaderBoard("OTHER_BOARD", 5);
        EventManager.OnSubmitScoreLeaderBoard(LeaderboardsList.master_of_traps, 3);
        Assert.Equal(3, BoardScore);
        NoScriptErrors();
    }

    // ---- J25 sign-in ----

    [Fact]
    public void J25_TheFirstLaunchSignsInAndTheMenuButtonSignsOutAndInWithItsIconsAndSetting()
    {
        // A launch with no saved sign-out connects at once, and the menu shows the lit icons.
        Launch();
        Assert.True(Services.IsConnected);
        Image[] icons = MainMenu(out ShowPanelsUI panels);
        Assert.True(Lit(icons));

        // The same menu action toggles. While signed in it signs out, saves the setting as false,
        // dims every icon and disables both buttons.
        panels.ConnectPlayService();
        Assert.False(Services.IsConnected);
        Assert.False(GlobalPrefs.Instance.ConnectedPlay);
        Assert.True(icons.All(i => i.color.a < 0.5f) && icons.Take(2).All(i => !i.GetComponent<Button>().enabled));

        panels.ConnectPlayService();
        Assert.True(Services.IsConnected && GlobalPrefs.Instance.ConnectedPlay && Lit(icons));
        NoScriptErrors();
    }

    [Fact]
    public void ASavedSignOutKeepsTheNextLaunchSignedOutAndTheMenuShowsIt()
    {
        // The saved false is read on the next launch, which stays signed out with dimmed icons
        // until the menu button connects.
        GlobalPrefs.Instance.ConnectedPlay = false;
        GlobalPrefs.Instance.Save();
        Relaunch();
        Launch();
        Assert.False(Services.IsConnected);
        Image[] icons = MainMenu(out ShowPanelsUI panels);
        Assert.False(Lit(icons));
        panels.ConnectPlayService();
        Assert.True(Services.IsConnected && Lit(icons));
        NoScriptErrors();
    }

    // ---- J26 analytics ----

    [Fact]
    public void J26_LaunchDeathAndWinSendTheirHits()
    {
        // Counted before Launch so that the launch hit is included.
        int before = Hits.Count;
        Launch();
        Assert.True(Singleton<AndroidGoogleAnalytics>.Instance.IsTracking);
        LoadSector(21);
        int loads = 0;
        UnityHost.SceneLoaded += _ => loads++;
        // A run without jumping ends in death and the sector reloads. A run with jumping then
        // wins, after which the game moves on to scene 5.
        Assert.False(PlaySector(jump: false));
        Assert.True(SA.Analytics.Google.Manager.IsTracking);
        Assert.True(UnityHost.RunUntil(() => loads > 0, 3));
        Assert.True(PlaySector());
        Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveSceneIndex == 5, 8));
        // Expected hits in order. Between the two starts the attempt text and value rise from 1 to
        // 2.
        Assert.Equal(new[]
        {
            "Application Launch|1|English|1|True",
            "Level Started|Normal|1 Attemtps|1|True",
            "Deaths|Other deaths Deaths|22 m|0|True",
            "Level Started|Normal|2 Attemtps|2|True",
            "Wins|Normal|1 Stars|2|True",
        }, HitsSince(before));
        NoScriptErrors();
    }

    [Fact]
    public void ASectorsHitsNameItsDifficultyAttemptsStarsAndTheCauseAndPlaceOfDeath()
    {
        // Sets the difficulty and builds scene 21, either by Load or as a launch's first scene. It
        // then runs the actions and loads scene 3 so that the sector's closing hits are sent,
        // returning the hits recorded after the build.
        string[] End(int difficulty, bool loaded, Action during)
        {
            GlobalPrefs.Instance.GlobalDifficult = difficulty;
            if (loaded) Load(21, () => Make<LevelsAnalytics>());
            else StartScene(21, () => Make<LevelsAnalytics>());
            int before = Hits.Count;
            during();
            Load(3);
            return HitsSince(before);
        }
        // The death place is cut to whole metres: 12.7 gives 12 m, and the enemy at 34.9 below
        // gives 34 m. Difficulty 7 is reported as Other dificulty.
        PlayerInfo.position = new Vector3(12.7f, 0);
        Assert.Equal(new[] { "Level Started|Easy|0 Attemtps|0|True", "Deaths|Out of platform deaths Deaths|12 m|0|True" },
            End(0, true, () => EventManager.OnPlayerDeath(1)));
        Assert.Equal(new[] { "Level Started|Other dificulty|0 Attemtps|0|True", "Deaths|Laser enemies Deaths|34 m|0|True" },
            End(7, true, () => { EventManager.OnEnemyPosition(new Vector3(34.9f, 0)); EventManager.OnPlayerDeath(3); }));
        // Two stars, a death with cause 0 and then a win: only the win follows Level Started,
        // reporting 2 stars, so cause 0 sends no death hit.
        Assert.Equal(new[] { "Level Started|Insane|0 Attemtps|0|True", "Wins|Insane|2 Stars|0|True" }, End(3, true, () =>
        {
            EventManager.OnPickUpStar(Vector3.zero);
            EventManager.OnPickUpStar(Vector3.zero);
            EventManager.OnPlayerDeath(0);
            EventManager.OnPlayerWin(new OnWin());
        }));
        // The first scene of a launch gets no OnLevelWasLoaded: only the death is told.
        Assert.Equal(new[] { "Deaths|Triangle enemies Deaths|2 m|0|True" },
            End(2, false, () => { EventManager.OnPlayerWin(new OnWin()); EventManager.OnPlayerDeath(2); }));
        NoScriptErrors();
    }

    // ---- J27 replay recording ----

    [Fact]
    public void J27_ASectorIsRecordedPausedWithTheGameStoppedOnDeathAndAtTheEndScreenWithItsSector()
    {
        // SetButton on the replay button lets the sector below record; the next test shows
        // recording stays off without the setting.
        Launch();
        Load(2, () => Make<UIEveryplay>("RecordReplays"));
        Object.FindObjectsOfType<UIEveryplay>().Single().SetButton();
        int made = Everyplay.RecordingsMade, loads = 0;
        UnityHost.SceneLoaded += _ => loads++;
        LoadSector(21);
        Assert.True(Everyplay.IsRecording());
        // The pause button pauses the recording, and unpausing resumes it within a second of
        // frames.
        EventManager.OnPauseGameButton();
        Assert.True(Everyplay.IsPaused());
        Object.FindObjectsOfType<PauseGame>().Single().UnPause();
        Assert.True(UnityHost.RunUntil(() => !Everyplay.IsPaused(), 1));

        // A death stops the recording and saves one. loads counts from the sector load, so 2 means
        // the reload has happened, and recording starts again.
        Assert.False(PlaySector(jump: false));
        Assert.Equal((false, made + 1), (Everyplay.IsRecording(), Everyplay.RecordingsMade));
        Assert.True(UnityHost.RunUntil(() => loads == 2, 3));
        Assert.True(Everyplay.IsRecording());
        Assert.True(PlaySector());
        // Scene 5 is registered before the win moves there, so its share button exists on the end
        // screen. Recording stops there with the sector number stored as metadata.
        UnityHost.AddScene(5, "End", () => Make<UIShareEveryplay>("ShareReplay"));
        Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveSceneIndex == 5, 8));
        UIShareEveryplay share = Object.FindObjectsOfType<UIShareEveryplay>().Single();
        Assert.True(UnityHost.RunUntil(() => !Everyplay.IsRecording(), 4));
        Assert.Equal((made + 2, (object)1), (Everyplay.RecordingsMade, Everyplay.Metadata["Sector"]));

        int shown = Everyplay.SharingModalsShown, hits = Hits.Count;
        // Sharing opens the modal once, sends one end-menu hit naming the sector, and hides the
        // share button.
        share.Share();
        Assert.Equal(shown + 1, Everyplay.SharingModalsShown);
        Assert.Equal(new[] { "End Menu|Share Everyplay Button|Sector 1|0|True" }, HitsSince(hits));
        Assert.False(share.gameObject.activeSelf);
        NoScriptErrors();
    }

    [Fact]
    public void RecordingNeedsTheSettingTheSdkAndASectorAndAPausedOneStopsOnTheNextLoad()
    {
        Launch();
        LoadSector(21);
        // Without the setting the sector does not record. With it but the recorder not ready,
        // recording still does not start. A non-sector scene does not record either, and its share
        // button starts hidden.
        Assert.False(Everyplay.IsRecording());
        GlobalPrefs.Instance.RecOn = true;
        Everyplay.SetReadyForRecording(false);
        LoadSector(22);
        Assert.False(Everyplay.IsRecording());
        Everyplay.SetReadyForRecording(true);
        Load(3);
        Assert.False(Everyplay.IsRecording());
        Assert.False(Make<UIShareEveryplay>().gameObject.activeSelf);

        LoadSector(22);
        // A recording that is paused when the next scene loads is still stopped and saved.
        EventManager.OnPauseGame(true);
        int made = Everyplay.RecordingsMade;
        Load(3);
        Assert.Equal((false, made + 1), (Everyplay.IsRecording(), Everyplay.RecordingsMade));
        NoScriptErrors();
    }

    [Fact]
    public void TheReplayButtonsHideOrGoWhereTheDeviceCannotRecord()
    {
        // kept is made while recording is supported. hidden and gone come after Supported is
        // turned off, and their destroy flag chooses between deactivating and destroying.
        GameObject kept = null, hidden = null, gone = null;
        GameObject Button(bool destroy)
        {
            var go = new GameObject("Replays");
            go.AddComponent<LowMemorySize>().destroy = destroy;
            return go;
        }
        StartScene(2, () => kept = Button(true));
        Everyplay.Supported = false;
        Load(2, () => { hidden = Button(false); gone = Button(true); });
        UnityHost.Step();
        Assert.True(kept.activeSelf);
        Assert.False(hidden.activeSelf);
        // Unity's == treats a destroyed object as null.
        Assert.True(gone == null);
        NoScriptErrors();
    }

    // ---- J28 internet check ----

    const string WebPage = "<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\">";

    /// <summary>
    /// Reads EventManager's private static internetConnection flag through reflection.
    /// </summary>
    static bool Connected =>
        (bool)typeof(EventManager).GetField("internetConnection", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    [Fact]
    public void J28_OnlyAWebPageThatGetsThroughReportsTheConnectionAndItIsAskedAgainOnPauseWithoutStoppingTheFrames()
    {
        // Each reply is staged before the request it answers. A 500 carrying WebPage and a 200
        // carrying other markup both leave the flag false; only a 200 carrying WebPage's markup
        // sets it.
        using var web = new LoopbackProxy { Reply = LoopbackProxy.Page("500 Internal Server Error", WebPage) };
        StartScene(3, () => Make<InternetConnect>());
        Assert.True(LoopbackProxy.RunUntil(() => web.Requests == 1));
        web.Reply = LoopbackProxy.Page("200 OK", "<html>a page of another kind</html>");
        // Pausing starts a new check and unpausing does not, which the request count of 2
        // confirms.
        EventManager.OnPauseGame(true);
        Assert.True(LoopbackProxy.RunUntil(() => web.Requests == 2));
        web.Reply = LoopbackProxy.Page("200 OK", WebPage);
        EventManager.OnPauseGame(false);
        Assert.Equal((false, 2), (Connected, web.Requests));
        EventManager.OnPauseGame(true);
        Assert.True(LoopbackProxy.RunUntil(() => Connected));
        Assert.Equal(3, web.Requests);
        Assert.Equal("GET http://google.com/ HTTP/1.1", web.FirstRequest);

        // With a proxy that never answers, the pause call must return within a second, so the
        // check does not hold up the frame.
        using var silent = new LoopbackProxy(answering: false);
        var clock = System.Diagnostics.Stopwatch.StartNew();
        EventManager.OnPauseGame(true);
        Assert.InRange(clock.ElapsedMilliseconds, 0, 1000);
        NoScriptErrors();
    }

    // ---- J29 share and mail ----

    [Fact]
    public void J29_TheMenusShareMailAndFacebookButtonsSendTheirTextAddressAndUrl()
    {
        Launch();
        MainMenu(out ShowPanelsUI panels);
        int hits = Hits.Count;
        // Each menu button records its share, its mail or its opened page, plus one analytics hit,
        // in press order.
        panels.ShareGame();
        panels.EmailUs();
        panels.OpenFacebookWebPage();
        Assert.Equal(new UM_ShareUtility.Share("Save Dash", "Check out this game. https://play.google.com/store/apps/details?id=com.example.dash "),
            UM_ShareUtility.Shares.Last());
        Assert.Equal(new Mail("Save Dash", "Hello Example Studio team,", "dash@examplestudio.example", 0, 0), UM_ShareUtility.Mails.Last());
        Assert.Equal("https://www.facebook.com/examplestudio/", UnityHost.OpenedUrl);
        Assert.Equal(new[] { "Share Game Button", "Email us Button", "Facebook Button" }, Hits.Skip(hits).Select(h => h.Action));
        NoScriptErrors();
    }

    [Fact]
    public void TheOtherSocialButtonsOpenTheirPages()
    {
        // UISocialMedia works without Launch, and its share and mail texts differ from the main
        // menu's.
        var social = Make<UISocialMedia>();
        var urls = new List<string>();
        // Presses a button and records the page it opened.
        void Url(Action press) { press(); urls.Add(UnityHost.OpenedUrl); }
        Url(social.OpenFacebookWebPage);
        Url(social.OpenTwiterWebPage);
        social.ShareGame();
        social.EmailUs();
        Assert.Equal(new UM_ShareUtility.Share("Save Dash", "Check this game."), UM_ShareUtility.Shares.Last());
        Assert.Equal(new Mail("Save Dash", "Hello, ", "dash@examplestudio.example", 0, 0), UM_ShareUtility.Mails.Last());

        Launch();
        int hits = Hits.Count;
        MainMenu(out ShowPanelsUI panels);
        Url(panels.OpenTwiterWebPage);
        Url(panels.OpenYoutubeWebPage);
        // The main menu's Twitter button opens the same page as UISocialMedia's.
        Assert.Equal(new[] { "https://www.facebook.com/examplestudio/", "https://twitter.com/examplestudio", "https://twitter.com/examplestudio",
            "https://www.youtube.com/examplestudio" }, urls);
        Assert.Equal(new[] { "Twitter Button", "Youtube Button" }, Hits.Skip(hits).Select(h => h.Action));
        NoScriptErrors();
    }

    [Fact]
    public void TheScreenshotIsMailedAtTheEndOfTheFrameAsAScreenSizedPicture()
    {
        TakeScreenshot shot = null;
        StartScene(2, () => shot = Make<TakeScreenshot>());
        int mails = UM_ShareUtility.Mails.Count;
        // No mail is recorded during the call. After one step the mail carries a screen-sized
        // picture, Screen.width by Screen.height.
        shot.TakeScreenshotAndMailIt();
        Assert.Equal(mails, UM_ShareUtility.Mails.Count);
        UnityHost.Step();
        Assert.Equal(new Mail("FPS Test Screen", "Here is my results...", "office@studio.example", Screen.width, Screen.height),
            UM_ShareUtility.Mails.Last());
        // SendEmail alone mails a different address with no picture, recorded as a zero size.
        shot.SendEmail();
        Assert.Equal(new Mail("FPS Test Screen", "Here is my results...", "tester@studio.example", 0, 0), UM_ShareUtility.Mails.Last());
        NoScriptErrors();
    }
}
