/*
 * Covers the example sector at build 21, from pickups to saved progress. Each test starts a scene,
 * builds ExampleGame's sector with the components under test, and either drives the player with
 * PlayExampleSector or raises EventManager events directly. It then checks the HUD, the objects
 * and the saved LevelPrefs, GlobalPrefs and LockedLevels values. Relaunch comes before saved
 * values are read back. Win and Die each finish one run with a win or a death and then relaunch;
 * the progress tests chain several of them and check the records per difficulty and for the level
 * as a whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J6 Stars, J7 Coins, J8 Win, J9 Progress, records and unlocking, on the example's sector 01.
public class J06_J07_J08_J09_StarsCoinsWinProgressTests : GameTest
{
    /// <summary>
    /// Build index of the example's sector 01; it serves both as the scene to start and as the
    /// LevelPrefs key.
    /// </summary>
    const int Sector01 = 21;

    /// <summary>
    /// Makes a tagged 0.5 by 0.5 trigger box at (x, 0.5), under parent if one is given; the coin
    /// test uses it for the placed coin spots.
    /// </summary>
    static GameObject Trigger(string tag, float x, Transform parent = null)
    {
        var go = Child(tag, parent);
        go.tag = tag;
        go.transform.position = new Vector3(x, 0.5f);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.5f, 0.5f);
        box.isTrigger = true;
        return go;
    }

    /// <summary>
    /// ShowStars HUD with three Images, one per star slot, read after pickups.
    /// </summary>
    static ShowStars StarsHud()
    {
        var hud = Make<ShowStars>("Stars");
        hud.star1 = Make<Image>("1"); hud.star2 = Make<Image>("2"); hud.star3 = Make<Image>("3");
        return hud;
    }

    [Fact]
    public void TouchingAStarRaisesItOnceShowsItOnTheHudAndTakesItAwayWithItsEffectAndSound()
    {
        var picked = new List<Vector3>();
        EventManager.onPickUpStar += picked.Add;
        ShowStars hud = null; StarScript star = null; GameObject effect = null; AudioSource sound = null;
        var clip = new AudioClip();
        StartScene(Sector01, () =>
        {
            ExampleGame.BuildSector();
            // The Star-tagged object comes from BuildSector. Its renderer and particles are added
            // and started here, so the test can see them stop after the pickup.
            star = GameObject.FindWithTag("Star").AddComponent<StarScript>();
            star.starRenderer = star.gameObject.AddComponent<MeshRenderer>();
            star.particle01 = Make<ParticleSystem>("Glow", star.gameObject);
            star.particle02 = Make<ParticleSystem>("Sparks", star.gameObject);
            star.particle01.Play(); star.particle02.Play();
            hud = StarsHud();
            effect = UnityHost.CreatePrefab("StarEffect");
            effect.AddComponent<ParticleSystem>();
            Make<ParticleManager>("Particles").starParticleObject = effect;
            sound = Make<AudioSource>("Sounds");
            sound.gameObject.AddComponent<SoundPlayerSimple>();
            sound.gameObject.AddComponent<PlayStarSound>().pickUpStar = clip;
        });
        // Runs the sector until the player passes x 15, beyond the star at x 10.
        PlayExampleSector(() => PlayerInfo.position.x > 15);

        // Exactly one pickup event at the star's position means the star is raised once, and only
        // the first HUD slot turns on.
        Assert.Equal(new[] { new Vector3(10, 0.5f) }, picked);
        Assert.True(hud.star1.enabled);
        Assert.False(hud.star2.enabled || hud.star3.enabled);
        Assert.False(star.starRenderer.enabled || star.particle01.isPlaying || star.particle02.isPlaying);
        // Single fails unless exactly one StarEffect clone exists, and it must be playing at the
        // star's position.
        var played = UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "StarEffect(Clone)");
        Assert.True(played.isPlaying);
        Assert.Equal(new Vector3(10, 0.5f), played.transform.position);
        // The source gets the clip once, with its pitch between 0.8 and 1.2.
        Assert.Equal((clip, 1), (sound.clip, sound.playCount));
        Assert.InRange(sound.pitch, 0.8f, 1.2f);
        NoScriptErrors();
    }

    [Fact]
    public void CoinsAreLaidAheadInTurnHiddenWhenTouchedAndTheSavedCountShowsNextTime()
    {
        int collected = 0;
        EventManager.onCoinCollected += () => collected++;
        var coin = UnityHost.CreatePrefab("Coin");
        coin.tag = "Coin";
        coin.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        StartScene(Sector01, () =>
        {
            // PickupManager gets the coin prefab, coinsCount 2 and offset 1.5.
            var pickups = ExampleGame.BuildSector().AddComponent<PickupManager>();
            pickups.coinObject = coin;
            pickups.coinsCount = 2;
            pickups.offset = 1.5f;
            var placed = new GameObject("CoinManager") { tag = "CoinManager" }.transform;
            // The spots are listed out of order. After one step only clones at 11 and 13, the two
            // lowest, must exist, and the run must then collect all four.
            foreach (float x in new[] { 17f, 11, 15, 13 }) Trigger("Coin", x, placed);
        });
        UnityHost.Step();
        var clones = GameObject.FindGameObjectsWithTag("Coin");
        Assert.Equal(new[] { 11f, 13 }, clones.Select(c => c.transform.position.x));
        PlayExampleSector(() => PlayerInfo.position.x > 18);
        Assert.Equal(4, collected);
        // No object tagged Coin may remain once the player passes x 18.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Coin"));
        NoScriptErrors();

        // After the relaunch, the scene at build 2 shows the saved count through DisplayCoinsNum.
        Relaunch();
        GameObject[] digits = null;
        var sprites = Enumerable.Range(0, 11).Select(_ => new Sprite()).ToArray();
        StartScene(2, () =>
        {
            digits = new[] { "a", "b", "c" }.Select(n => Make<Image>(n).gameObject).ToArray();
            var display = Make<DisplayCoinsNum>("Coins");
            display.numPosGameObject = digits;
            display.num = sprites;
        });
        UnityHost.Step();
        Assert.Equal(4, GlobalPrefs.Instance.Coins);
        // With sprites indexed 0 to 10, a count of 4 must show sprites[4] in the first slot and
        // sprites[10] in the two others.
        Assert.Equal(new[] { sprites[4], sprites[10], sprites[10] }, digits.Select(d => d.GetComponent<Image>().sprite));
        NoScriptErrors();
    }

    [Fact]
    public void PassingTheLevelEndWinsOnceRunsTheWinAnimationAndLoadsTheEndScreenHoldingTheResult()
    {
        var wins = new List<OnWin>();
        var steps = new List<string>();
        float wonAt = 0, endAt = 0;
        // wonAt keeps the time of the win event, for the delay check below.
        EventManager.onPlayerWin += w => { wins.Add(w); wonAt = Time.time; };
        EventManager.onStartWinAnim += () => steps.Add("anim");
        EventManager.onPlayerIsTeleported += () => steps.Add("teleported");
        GameObject player = null;
        Camera cam = null;
        ParticleSystem teleport = null;
        StartScene(Sector01, () =>
        {
            player = ExampleGame.BuildSector();
            player.AddComponent<PlayerWin>();
            cam = Make<Camera>("Main Camera");
            cam.gameObject.AddComponent<CamWinAnim>();
            teleport = Make<ParticleSystem>("Teleport");
            teleport.gameObject.AddComponent<PlayParticleTeleportScript>().myParticleSystem = teleport;
            Make<WinManager>("WinManager");
            Make<EndMenuUI>("EndMenu");
        });
        // Registers scene 5 as the end screen; endAt is set whenever any scene loads.
        UnityHost.AddScene(5, "End", () => { });
        UnityHost.SceneLoaded += i => endAt = Time.time;

        // Plays until the animation start and the teleport have both fired, in that order.
        Assert.True(PlayExampleSector(() => steps.Count == 2));
        Assert.Equal(new[] { "anim", "teleported" }, steps);
        Assert.True(teleport.isPlaying);
        // After the teleport the player's collider and child renderer are off, and the camera has
        // a field of view of 10 and has moved away from the origin.
        Assert.False(player.GetComponent<Collider2D>().enabled);
        Assert.False(player.GetComponentInChildren<MeshRenderer>().enabled);
        Assert.Equal(10f, cam.fieldOfView, 3);
        Assert.NotEqual(Vector3.zero, cam.transform.position);
        Assert.True(PlayExampleSector(() => SceneManager.GetActiveScene().buildIndex == 5));

        var win = Assert.Single(wins);
        // The single win carries difficulty 1, one star, build 21 and scene ID 8, and WinManager
        // still holds the same values after the load.
        Assert.Equal((1, 1, Sector01, 8), (win.difficutly, win.stars, win.sceneBuildIndex, win.sceneID));
        // The end screen must load 6.8 s after the win, with up to one and a half frames at 60 per
        // second of slack.
        Assert.InRange(endAt - wonAt, 6.8f, 6.8f + 1.5f / 60);
        Assert.Equal((8, Sector01, 1, 1), (WinManager.sceneID, WinManager.buildIndex, WinManager.stars, WinManager.difficulty));
        // A first normal win on sector 01 opens the next sector but neither higher difficulty.
        Assert.Equal((true, false, false), (WinManager.newLevelUnlocked, WinManager.hardUnlocked, WinManager.insaneUnlocked));
        NoScriptErrors();
    }

    /// <summary>
    /// Filled by SectorWithHud so the tests can read the HUD after a scene load.
    /// </summary>
    Text sectorName, mode, attempt;
    Record_UI record;
    NewRecord_UI newRecord;

    /// <summary>
    /// Builds the sector with its name, mode, attempt, record bar, record marker and new-record
    /// text. Passed in as a scene builder, so it runs on every load of that scene.
    /// </summary>
    void SectorWithHud()
    {
        ExampleGame.BuildSector();
        Make<LevelIsLoadedScript>("LevelIsLoaded");
        var names = Make<ChangeSectorName>("SectorName");
        names.sceneName = sectorName = Make<Text>("Name");
        names.sceneMode = mode = Make<Text>("Mode");
        attempt = Make<Text>("Attempt");
        attempt.gameObject.AddComponent<ShowAttempt>();
        record = Make<Record_UI>("Record");
        record.progress = new GameObject("Progress").transform;
        record.currentPos = new GameObject("Current").transform;
        record.backgroundBar = Make<MeshFilter>("Bar");
        record.backgroundBarFull = new Mesh();
        Make<NewRecordDistance>("NewRecordDistance").recordObject = UnityHost.CreatePrefab("RecordMarker").transform;
        newRecord = Make<NewRecord_UI>("NewRecord");
        newRecord.textRenderer = newRecord.gameObject.AddComponent<MeshRenderer>();
        newRecord.meshText = newRecord.gameObject.AddComponent<TextMesh>();
    }

    [Fact]
    public void LeavingTheSectorSavesItsProgressAndTheNextRunShowsTheRecordAndOpensTheNextSector()
    {
        var events = new List<string>();
        EventManager.onLevelIsLoaded += () => events.Add("loaded");
        EventManager.onGameStarted += () => events.Add("started");
        // The AttemptCounter is made in scene 3 with DontDestroy, so it carries on into the
        // sector.
        StartScene(3, () => { var counter = Make<AttemptCounter>("Attempts"); counter.gameObject.AddComponent<DontDestroy>(); });
        UnityHost.AddScene(Sector01, "Sector 01", SectorWithHud);
        UnityHost.Step();
        // Choosing the sector index and then raising OnLoadScene loads it; the two steps let the
        // HUD scripts set their texts.
        EventManager.OnChangeSceneIndex(Sector01);
        EventManager.OnLoadScene();
        UnityHost.Step();
        UnityHost.Step();
        // A first normal attempt shows the sector name, "Normal Mode" and attempt 1.
        Assert.Equal(("Sector 01", "Normal Mode", "1"), (sectorName.text, mode.text, attempt.text));
        float deathX = 0;
        // deathX keeps where the player died; it becomes the expected record.
        EventManager.onPlayerDeath += n => deathX = PlayerInfo.position.x;
        // Playing without jumping ends in a death on this sector.
        Assert.True(PlayExampleSector(() => PlayerInfo.death, jump: false));
        Assert.Equal(new[] { "loaded", "started" }, events);
        // Waits for a third event after the death, after which the attempt text reads 2.
        Assert.True(PlayExampleSector(() => events.Count == 3));
        UnityHost.Step();
        Assert.Equal("2", attempt.text);
        NoScriptErrors();

        Relaunch();
        var saved = new LevelPrefs(Sector01, 1);
        Assert.Equal((2, 1, 0), (saved.Attempt, saved.Deaths, saved.Jumps));
        // The record distance is deathX / 0.8 rounded, in percent. The record position and the
        // total distance both equal deathX.
        Assert.Equal((int)Math.Round(deathX / 0.8f), saved.RecordDistance);
        Assert.Equal(deathX, saved.RecordPosition);
        Assert.Equal(deathX, saved.TotalDistance);
        Assert.Equal((2, 1), (GlobalPrefs.Instance.Attempt, GlobalPrefs.Instance.Deaths));
        Assert.InRange(GlobalPrefs.Instance.GameTime, 2f, 5f);

        StartScene(Sector01, SectorWithHud);
        UnityHost.Step();
        // The progress bar's x scale is the record percent times 0.01, and the record marker
        // stands at (deathX, 0, 1).
        Assert.Equal(saved.RecordDistance * 0.01f, record.progress.localScale.x, 4);
        Assert.Equal(new Vector3(deathX, 0, 1), UnityEngine.Object.FindObjectsOfType<Transform>().Single(t => t.name == "RecordMarker(Clone)").position);
        Assert.False(newRecord.textRenderer.enabled);
        // The new-record text stays hidden until the run passes the old record; it appears between
        // 10 and 11 units past deathX.
        Assert.True(PlayExampleSector(() => newRecord.textRenderer.enabled));
        Assert.InRange(PlayerInfo.position.x, deathX + 10, deathX + 11);
        Assert.True(PlayExampleSector(() => PlayerInfo.win));
        NoScriptErrors();

        Relaunch();
        saved = new LevelPrefs(Sector01, 1);
        // After the win: 3 attempts, 2 jumps, one completion, one star and a record of 100.
        Assert.Equal((3, 2, 1, 1, 100), (saved.Attempt, saved.Jumps, saved.LevelCompleted, saved.Stars, saved.RecordDistance));
        Assert.Equal((1, 1), (new LevelPrefs(Sector01).Stars, new LevelPrefs(Sector01).levelDif));
        // The locked level index has moved on to build 22.
        Assert.Equal(22, LockedLevels.Instance.LockedLevelBuildIndex);
        NoScriptErrors();
    }

    /// <summary>Wins build <paramref name="build"/> on <paramref name="difficulty"/> with
    /// <paramref name="stars"/> stars picked up (raised as the player's scripts raise them), then
    /// quits; returns what WinManager holds unlocked.</summary>
    static (bool sector, bool hard, bool insane) Win(int build, int difficulty, int stars)
    {
        GlobalPrefs.Instance.GlobalDifficult = difficulty;
        StartScene(build, () => { Make<ProgressManager>("ProgressManager"); Make<WinManager>("WinManager"); });
        UnityHost.Step();
        // The stars are raised as events before the win, as they would be during play.
        for (int i = 0; i < stars; i++) EventManager.OnPickUpStar(Vector3.zero);
        EventManager.OnPlayerWin(new OnWin { difficutly = difficulty, stars = stars, sceneBuildIndex = build });
        // Read before Relaunch, so the result reflects this run.
        var unlocked = (WinManager.newLevelUnlocked, WinManager.hardUnlocked, WinManager.insaneUnlocked);
        NoScriptErrors();
        Relaunch();
        return unlocked;
    }

    [Fact]
    public void ThreeStarsOnNormalUnlockHardThenOnHardInsaneAndTheBestStarsStayPerDifficulty()
    {
        // Two stars on normal open only the sector. Three on normal open hard, three on hard open
        // insane, and repeats or insane open nothing.
        Assert.Equal((true, false, false), Win(Sector01, 1, 2));
        Assert.Equal((false, true, false), Win(Sector01, 1, 3));
        Assert.Equal((false, false, false), Win(Sector01, 1, 1));
        Assert.Equal((false, false, false), Win(Sector01, 2, 2));
        Assert.Equal((false, false, true), Win(Sector01, 2, 3));
        Assert.Equal((false, false, false), Win(Sector01, 3, 3));
        LevelPrefs normal = new LevelPrefs(Sector01, 1), hard = new LevelPrefs(Sector01, 2), insane = new LevelPrefs(Sector01, 3), all = new LevelPrefs(Sector01);
        // The best stars are kept per difficulty, 3 each. LevelCompleted counts wins per
        // difficulty, 3 + 2 + 1 = 6, and both the whole-level entry and GlobalPrefs show 6.
        Assert.Equal((3, 3, 3, 3), (normal.Stars, hard.Stars, insane.Stars, all.Stars));
        Assert.Equal((3, 2, 1, 6), (normal.LevelCompleted, hard.LevelCompleted, insane.LevelCompleted, all.LevelCompleted));
        Assert.Equal((true, true, 3), (all.hard, all.insane, all.levelDif));
        Assert.Equal(6, GlobalPrefs.Instance.LevelCompleted);
    }

    [Fact]
    public void OnlyAFirstNormalWinOpensTheNextSectorAndSectorsPastTheFreePartStayUnpaid()
    {
        // A hard win does not open the next sector, so the locked index stays 21. A first normal
        // win moves it to 22, and a second one opens nothing.
        Assert.False(Win(Sector01, 2, 0).sector);
        Assert.Equal(Sector01, LockedLevels.Instance.LockedLevelBuildIndex);
        Assert.True(Win(Sector01, 1, 0).sector);
        Assert.Equal(22, LockedLevels.Instance.LockedLevelBuildIndex);
        Assert.False(Win(Sector01, 1, 0).sector);
        Assert.True(Win(26, 1, 0).sector);   // sector 06 opens sector 07 (build 8)
        Assert.False(Win(22, 1, 0).sector);  // sector 03 is behind what is open
        Assert.False(Win(20, 1, 0).sector);  // sector 19 is the last
        var locked = LockedLevels.Instance;
        Assert.Equal(8, locked.LockedLevelBuildIndex);
        // PayToContinue_CompareBuildIndex is false for builds 21 and 26 and true for 8 and 20.
        Assert.Equal(new[] { false, false, true, true }, new[] { Sector01, 26, 8, 20 }.Select(locked.PayToContinue_CompareBuildIndex));
    }

    /// <summary>
    /// Starts sector 01 with the end point at x 80 and the player at x, raises a death with the
    /// given number on the given difficulty, then relaunches.
    /// </summary>
    static void Die(float x, int deathNumber, int difficulty = 1)
    {
        GlobalPrefs.Instance.GlobalDifficult = difficulty;
        StartScene(Sector01, () =>
        {
            new GameObject("LevelEndPoint") { tag = "LevelEndPoint" }.transform.position = new Vector3(80, 0);
            Make<ProgressManager>("ProgressManager");
            Make<PlayerInfo>("Player").transform.position = new Vector3(x, 0);
        });
        UnityHost.Step();
        EventManager.OnPlayerDeath(deathNumber);
        NoScriptErrors();
        Relaunch();
    }

    [Fact]
    public void ADeathKeepsTheFarthestRecordInPercentPerDifficultyAndAFullRecordFillsTheBar()
    {
        // 40 on normal gives 50 percent (40 of 80). 20 is lower and does not replace it. 60 with
        // death 0 counts an attempt but neither a death nor a record. 96 on hard is past the end
        // and caps at 100.
        Die(40, 7);
        Die(20, 7);
        Die(60, 0);
        Die(96, 1, 2);
        var normal = new LevelPrefs(Sector01, 1);
        Assert.Equal((50, 40f, 3, 2), (normal.RecordDistance, normal.RecordPosition, normal.Attempt, normal.Deaths));
        Assert.Equal((100, 96f), (new LevelPrefs(Sector01, 2).RecordDistance, new LevelPrefs(Sector01).RecordPosition));
        Assert.Equal(3, GlobalPrefs.Instance.Deaths);

        GlobalPrefs.Instance.GlobalDifficult = 2;
        // Loading on hard, where the record is full, shows the full bar mesh, hides the progress
        // and places no marker.
        StartScene(Sector01, SectorWithHud);
        UnityHost.Step();
        Assert.Same(record.backgroundBarFull, record.backgroundBar.mesh);
        Assert.False(record.progress.gameObject.activeSelf);
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "RecordMarker(Clone)");
        NoScriptErrors();
    }

    [Fact]
    public void AttemptsCountEachStartUntilTheLevelMenuClearsThemAndOnlyRealDeathsAndWinsAddTime()
    {
        StartScene(Sector01, () => Make<AttemptCounter>("Attempts").gameObject.AddComponent<DontDestroy>());
        // Runs one second first, so timeSinceLevelLoad is above zero when the events below add
        // time.
        UnityHost.Run(1);
        EventManager.OnGameStarted();
        EventManager.OnGameStarted();
        EventManager.OnPlayerDeath(0);
        // Two starts give two attempts, and death number 0 adds no time.
        Assert.Equal((2, 0f), (AttemptCounter.Attempt, AttemptCounter.TimeSpent));
        EventManager.OnPlayerDeath(3);
        EventManager.OnPlayerWin(new OnWin());
        // Death 3 and the win each add timeSinceLevelLoad, giving twice that value.
        Assert.Equal(2 * Time.timeSinceLevelLoad, AttemptCounter.TimeSpent);
        EventManager.OnLoadLevelMenu();
        // Loading the level menu resets both counts, and one step later the counter object is
        // gone.
        Assert.Equal((0, 0f), (AttemptCounter.Attempt, AttemptCounter.TimeSpent));
        UnityHost.Step();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<AttemptCounter>());
        NoScriptErrors();
    }

    [Fact]
    public void TheSectorNameFollowsTheSectorOrderAndTheModeTheDifficulty()
    {
        // The name follows the sector order, not the build index: build 8 shows Sector 07 and
        // build 20 Sector 19, while build 21 is Sector 01.
        foreach (var (build, difficulty, name, mode) in new[] { (8, 2, "Sector 07", "Hard Mode"), (20, 3, "Sector 19", "Insane Mode") })
        {
            GlobalPrefs.Instance.GlobalDifficult = difficulty;
            ChangeSectorName names = null;
            StartScene(build, () => { names = Make<ChangeSectorName>("Name"); names.sceneName = Make<Text>("Sector"); names.sceneMode = Make<Text>("Mode"); });
            Assert.Equal((name, mode), (names.sceneName.text, names.sceneMode.text));
        }
    }
}
