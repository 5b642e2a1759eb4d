/*
 * Tests the debug and benchmark tools by placing them in sector scene 21 or next to it. Each test
 * runs a scene with the UnityHost helpers and captures console output with Logged. It then checks
 * what the tools change, such as texts, pixels, scene loads, event arguments, transforms and
 * files. The graph tests share the graph and figures fields, which Graph fills anew on each scene
 * build.
 */
using System;
using System.IO;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J30 Debug and benchmark tools.
public class J30_DebugToolsTests : GameTest
{
    /// <summary>
    /// Routes Console output into a buffer while the action runs and returns the buffered text. The
    /// finally block puts the previous writer back even when the action throws, so later output is
    /// not lost in the buffer.
    /// </summary>
    static string Logged(Action run)
    {
        TextWriter was = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { run(); } finally { Console.SetOut(was); }
        return log.ToString();
    }

    /// <summary>
    /// Each call makes a separate GameObject, so every text field gets its own Text.
    /// </summary>
    static Text NewText() => new GameObject("Text").AddComponent<Text>();

    TextureCreator graph;
    Text[] figures;

    /// <summary>
    /// Wires a TextureCreator to an Image and four texts. The order highest, average, second
    /// average, lowest is the order Figures reads them in.
    /// </summary>
    void Graph(GameObject on)
    {
        graph = on.AddComponent<TextureCreator>();
        graph.image = on.AddComponent<Image>();
        figures = new[] { NewText(), NewText(), NewText(), NewText() };
        graph.highestFPS_Text = figures[0];
        graph.averageFPS_Text = figures[1];
        graph.averageFPS_2_Text = figures[2];
        graph.lowesFPS_Text = figures[3];
    }

    /// <summary>
    /// Joins the four figures with spaces, so "128 96 53 32" means highest 128, averages 96 and 53,
    /// lowest 32.
    /// </summary>
    string Figures => string.Join(" ", figures.Select(t => t.text));
    /// <summary>
    /// The texture the graph drew into its image's sprite; the pixel checks read from it.
    /// </summary>
    Texture2D Drawn => graph.image.sprite.texture;

    [Fact]
    public void InTheExampleSectorTheToolsSampleTimeTheReloadsAndFakeAWin()
    {
        GameObject player = null, follower = null;
        FPS_PauseMenu pauseFps = null;
        Win_Debug cheat = null;
        SoundsContainer sounds = null;
        // The builder can run again on every reload of scene 21. This flag makes the DontDestroy
        // object only on the first build, so the reloads do not stack copies of it.
        bool first = true;
        StartScene(21, () =>
        {
            player = ExampleGame.BuildSector();
            new GameObject("LevelIsLoaded").AddComponent<LevelIsLoadedScript>();
            var tools = new GameObject("Tools");
            Graph(tools);
            pauseFps = tools.AddComponent<FPS_PauseMenu>();
            cheat = tools.AddComponent<Win_Debug>();
            tools.AddComponent<TimerTest>();
            tools.AddComponent<DEBUG_01>();
            tools.AddComponent<AchievementsManager>();
            sounds = tools.AddComponent<SoundsContainer>();
            sounds.textReloadTime = NewText();
            new GameObject("Menu sounds") { tag = "MenuSounds" };
            new GameObject("Test") { tag = "Test" }.AddComponent<GetLoadingTIme>();
            follower = new GameObject("Debug camera");
            follower.AddComponent<PlayerMoveDebug>().player = player.transform;
            if (first)
            {
                first = false;
                var kept = new GameObject("Debug");
                kept.AddComponent<DontDestroy>();
                kept.AddComponent<DebugCheckLoadSpeed>();
            }
        });
        UnityHost.Run(1f);
        Assert.Equal("0", sounds.textReloadTime.text);
        // After one second the first 60 buffer slots hold 59 and slot 60 is still 0.
        Assert.All(pauseFps.fpsBuffer.Take(60), fps => Assert.Equal(59, fps));
        Assert.Equal(0, pauseFps.fpsBuffer[60]);
        Assert.InRange(follower.transform.position.x - player.transform.position.x, 3f, 5f);

        int loads = 0;
        UnityHost.SceneLoaded += _ => loads++;
        // Waits for the first scene load after this point, with the player past x 2, and keeps the
        // log to check the loading time it prints.
        string reload = Logged(() => UnityHost.RunUntil(() => loads == 1 && PlayerInfo.position.x > 2, 5f));
        Assert.Matches(@"Loading Time as Game Started = 0\.1", reload);
        Assert.Equal("1", UM_ExampleStatusBar.text);

        int reloaded = loads;
        sounds.Reload20Times();
        // Reload20Times should give exactly 20 more loads. The extra Step and the equality check
        // show that no 21st load follows.
        UnityHost.RunUntil(() => loads == reloaded + 20, 1f);
        UnityHost.Step();
        Assert.Equal(reloaded + 20, loads);
        // With one frame per reload, the measured reload time equals UnityHost.FrameStep.
        Assert.Equal(UnityHost.FrameStep, GetLoadingTIme.reloadTime, 1e-4f); // each reload takes a frame
        Assert.Equal(GetLoadingTIme.reloadTime.ToString(), sounds.textReloadTime.text);

        OnWin won = null;
        EventManager.onPlayerWin += w => won = w;
        string timed = Logged(() => cheat.Win(3));
        Assert.True(PlayerInfo.win);
        Assert.Equal(Enumerable.Repeat("False", 19), Logged(cheat.PrintAch).Split('\n', StringSplitOptions.RemoveEmptyEntries));
        // Win(3) reports difficulty 1, 3 stars, build index 21 and scene ID 8 in the OnWin it
        // raises.
        Assert.Equal((1, 3, 21, 8), (won.difficutly, won.stars, won.sceneBuildIndex, won.sceneID));
        Assert.Equal(Time.time.ToString(), timed.Trim());

        string bingo = AchievementsList.complete_10_sectors_on_hard_mode;
        // The achievement is defined and loaded and the service connected before IncreaseBingo, so
        // the increment has something to apply to.
        GooglePlayManager.DefineAchievement(bingo);
        Singleton<GooglePlayManager>.Instance.LoadAchievements();
        Singleton<UM_GameServiceManager>.Instance.Connect();
        cheat.IncreaseBingo();
        Assert.Equal(1, Singleton<GooglePlayManager>.Instance.Achievements.Single(a => a.Id == bingo).CurrentSteps);

        UnityHost.Run(0.5f);
        graph.DisplayFPS();
        Assert.Equal("59 59 59 59", Figures);
        // In column 21 the pixels below height 59 are black, row 59 is cyan and the rows above are
        // white, which draws a 59 fps sample as a line.
        Assert.Equal(Color.black, Drawn.GetPixel(21, 58));
        Assert.Equal(Color.cyan, Drawn.GetPixel(21, 59));
        Assert.Equal(Color.white, Drawn.GetPixel(21, 60));
        NoScriptErrors();
    }

    [Fact]
    public void TheGraphSkipsTheFirstFramesCapsItsAveragesMarksEveryTwentyUnitsAndRestsWhilePaused()
    {
        GameObject runner = null;
        StartScene(21, () =>
        {
            runner = new GameObject("Player");
            runner.AddComponent<PlayerInfo>();
            Graph(new GameObject("Graph"));
            graph._imageWide = 40;
        });
        // Sets the frame length, then steps that many frames. The finally block puts the length
        // back to 1/60 so later runs are not slowed or sped up.
        void Frames(int count, float step)
        {
            UnityHost.FrameStep = step;
            for (int i = 0; i < count; i++) UnityHost.Step();
        }
        try
        {
            // Ten frames at 16 fps come first. The lowest figure is 32 and not 16, so the graph
            // skips these first frames.
            Frames(10, 1f / 16);
            Frames(5, 1f / 32);
            runner.transform.position = new Vector3(25, 0);
            Frames(5, 1f / 32);
            // The ten 64 fps frames run while the game is paused.
            EventManager.OnPauseGame(true);
            Frames(10, 1f / 64);
            EventManager.OnPauseGame(false);
            Frames(20, 1f / 128);
        }
        finally { UnityHost.FrameStep = 1f / 60; }

        graph.DisplayFPS();
        Assert.Equal("128 96 53 32", Figures);
        Assert.Equal((Color.black, Color.white), (Drawn.GetPixel(15, 31), Drawn.GetPixel(15, 33)));
        Assert.Equal((Color.cyan, Color.blue), (Drawn.GetPixel(15, 35), Drawn.GetPixel(15, 51)));
        Assert.Equal(Color.black, Drawn.GetPixel(30, 127));
        Assert.Equal(new[] { Color.white, Color.red, Color.red, Color.white }, new[] { 15, 16, 17, 18 }.Select(x => Drawn.GetPixel(x, 63)));
        // A pause and unpause followed by one step leaves the texture destroyed; Unity's bool
        // conversion of a destroyed object is false.
        EventManager.OnPauseGame(true);
        EventManager.OnPauseGame(false);
        UnityHost.Step();
        // Unity objects compare false once destroyed.
        Assert.False(Drawn);
        NoScriptErrors();
    }

    [Fact]
    public void RewindGoesBackOneRecordedFrameAtATimeAndRunsAgainOnReleaseOrAtTheEndOfItsRange()
    {
        GameObject player = null;
        StartScene(21, () => (player = ExampleGame.BuildSector()).AddComponent<Rewind>());
        UnityHost.Run(1.5f);
        // The horizontal distance one frame of running covers here.
        float step = 11f / 60;
        Input.SetKey(KeyCode.M, true);
        var moves = Enumerable.Range(0, 70).Select(_ =>
        {
            float before = player.transform.position.x;
            UnityHost.Step();
            return player.transform.position.x - before;
        }).ToList();
        // While M is held, each of the first 59 steps moves back by no more than one frame's
        // distance, and together they move back about 57 steps' worth.
        Assert.All(moves.Take(59), d => Assert.InRange(d, -step - 1e-3f, 0));
        Assert.Equal(-57 * step, moves.Take(59).Sum(), 1e-2f);
        // From step 61 on, the player moves forward a full step each frame although M is still
        // held, because the recorded range has run out.
        Assert.All(moves.Skip(60), d => Assert.Equal(step, d, 1e-3f));

        Input.SetKey(KeyCode.M, false); // the range ran out and the player runs already
        UnityHost.Step();
        int jumps = 0, landings = 0;
        EventManager.onPlayerJump += _ => jumps++;
        EventManager.onPlayerLanding += () => landings++;
        // The mouse is held for a single frame, which should give one jump and one landing.
        Input.SetMouseButton(0, true);
        UnityHost.Step();
        Input.SetMouseButton(0, false);
        UnityHost.RunUntil(() => landings > 0, 2f);
        Assert.Equal((1, 1), (jumps, landings));

        float x = player.transform.position.x;
        // A quarter second of rewind moves back 2.5 to 3 units, and a quarter second after release
        // covers about the same ground forward.
        Input.SetKey(KeyCode.M, true);
        UnityHost.Run(0.25f);
        float back = player.transform.position.x;
        Assert.InRange(x - back, 2.5f, 3f);
        Input.SetKey(KeyCode.M, false);
        UnityHost.Run(0.25f);
        Assert.InRange(player.transform.position.x - back, 2.5f, 3f);

        // Holding A for one frame writes a dump that starts with "[Debug] Break" and has 61
        // non-empty lines.
        Input.SetKey(KeyCode.A, true);
        string dump = Logged(() => UnityHost.Step());
        Input.SetKey(KeyCode.A, false);
        Assert.StartsWith("[Debug] Break", dump);
        Assert.Equal(61, dump.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
        NoScriptErrors();
    }

    [Fact]
    public void ListingAndSceneToolsLogCountStopScaleAndSwitchWhatTheirCodeNames()
    {
        // Runs in a fresh temp directory made current at 217, so the list file the mesh tools
        // write lands there and is removed at the end.
        string was = Environment.CurrentDirectory, dir = Directory.CreateTempSubdirectory().FullName;
        string file = Path.Combine(dir, @"D:\AllObjectInScene_Scene 21.txt");
        GameObject player = null, bench = null, main = null, path = null, sign = null, pillar = null, sparks = null;
        ShowBanchMark show = null;
        NormalizeScale scale = null;
        string log;
        try
        {
            Environment.CurrentDirectory = dir;
            log = Logged(() =>
            {
                StartScene(21, () =>
                {
                    player = ExampleGame.BuildSector();
                    foreach (string name in new[] { "Rock", "Cube", "Rock" })
                        At(name, 0).AddComponent<MeshFilter>().mesh = new Mesh { name = name };
                    At("Mesh names", 0).AddComponent<GetMeshName>();
                    At("Counter", 0).AddComponent<CountObjects>().counter = GameObject.FindWithTag("GroundColliders");
                    At("Table", 0).AddComponent<LeaderboarsCount>();
                    path = At("Trajectory", 0);
                    path.AddComponent<SetTrajectoryOn>();
                    At("Dot", 0, parent: path).AddComponent<BoxCollider2D>();
                    sparks = At("Sparks", 0);
                    sparks.AddComponent<TMPSSS>();
                    sparks.AddComponent<ParticleSystem>().Play();
                    At("Spark", 0, parent: sparks).AddComponent<ParticleSystem>().Play();
                    (sign = At("Sign", -15)).AddComponent<TMP_ChangeScale>();
                    (pillar = At("Pillar", 35)).AddComponent<TMP_ChangeScale02>();
                    At("FPS event", 12).AddComponent<DebugFpsEvents>()._color = Color.red;
                    scale = At("Scale", 0).AddComponent<NormalizeScale>();
                    (scale.scale01MinMax, scale.normalizedScaleMinMax, scale.number) = (new Vector2(0, 10), new Vector2(0, 100), 2.5f);
                    (bench = At("Benchmark", 0)).SetActive(false);
                    (main = At("Benchmark main", 0)).SetActive(false);
                    show = At("Show", 0).AddComponent<ShowBanchMark>();
                    (show.benchMark, show.benchMarkMain) = (bench, main);
                });
                UnityHost.Step();
            });
            // The file lists each mesh name once, Cube before Rock, although Rock is on two
            // objects.
            Assert.Equal(new[] { "Cube", "Rock" }, File.ReadAllLines(file));
            Assert.Contains("3\n2\n", log);
            Assert.Contains("\n3\n", log);
            Assert.Contains("Linear\n209 | ", log);
            Assert.EndsWith(" | 9999\n\n", log);
            // The trajectory's child collider starts disabled, and Set(true) turns it on.
            Assert.False(path.GetComponentInChildren<BoxCollider2D>().enabled);
            path.GetComponent<SetTrajectoryOn>().Set(true);
            Assert.True(path.GetComponentInChildren<BoxCollider2D>().enabled);
            // TMPSSS stops both particle systems, the parent's and its child's.
            Assert.DoesNotContain(sparks.GetComponentsInChildren<ParticleSystem>(), p => p.isPlaying);
            IDebugable mark = GameObject.FindObjectsOfType<DebugFpsEvents>().Single();
            Assert.Equal((12f, Color.red), (mark.Position, mark.Color));
            // 2.5 on the 0..10 scale maps to 0..100 as 2.5 / 10 × 100 = 25.
            Assert.Equal(25f, scale.normalizedNumber, 1e-4f);
            // Mapped to 10..110 instead: 10 + 2.5 / 10 × 100 = 35.
            Assert.Equal(35f, NormalizeScale.ConvertFloat_ScaleToScale(0, 10, 10, 110, 2.5f), 1e-4f);
            // The benchmark main object is active before the Show calls, although it was built
            // inactive.
            Assert.True(main.activeSelf);
            show.ShowBenchMark();
            show.DisableBenchMark();
            Assert.Equal(Vector3.one * (2 + 1f / 6), sign.transform.localScale);
            Assert.Equal(Vector3.one, pillar.transform.localScale);

            // Once the player passes x 6, the benchmark object is active, the main one is
            // destroyed, the sign scale is back to one and the pillar is stretched.
            UnityHost.RunUntil(() => player.transform.position.x > 6, 1f);
            Assert.True(bench.activeSelf);
            Assert.False(main);
            Assert.Equal(Vector3.one, sign.transform.localScale);
            Assert.Equal(new Vector3(0.5f, 3, 0.5f), pillar.transform.localScale);

            File.Delete(file);
            // Adding GetMeshNameTest writes the file again before any further step.
            At("Mesh names test", 0).AddComponent<GetMeshNameTest>();
            Assert.Equal(new[] { "Cube", "Rock" }, File.ReadAllLines(file));
            UnityHost.Step();
            // None of the tools asked for a scene that is not built.
            Assert.Equal(0, UnityHost.UnbuiltSceneRequested);
            NoScriptErrors();
        }
        finally
        {
            // Restores the working directory before deleting the temp directory, so the folder
            // being removed is not the current one.
            Environment.CurrentDirectory = was;
            Directory.Delete(dir, true);
        }
    }
}
