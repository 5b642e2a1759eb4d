/*
 * Builds sectors and menus from bare GameObjects with audio sources and raises the game's events
 * to check which clips play, pause, fade and stop. Helpers make named clips, add sources, attach a
 * sound component after its sources, and report the clips playing on an object as one sorted
 * string that the asserts compare. Each test builds its scene inside StartScene and keeps
 * references from that builder, then raises events or runs simulated time and reads the state of
 * the sources; StopAll gives each step a silent start.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// J19 Music and sounds: the right clip plays on each event, pauses with the game and stops on reload.
public class J19_MusicAndSoundsTests : GameTest
{
    /// <summary>
    /// Clips with no samples; only the name is used to tell what is playing.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Adds count new sources in order, so index 0 is the first one added.
    /// </summary>
    static AudioSource[] Sources(GameObject go, int count)
    {
        var sources = new AudioSource[count];
        for (int i = 0; i < count; i++) sources[i] = go.AddComponent<AudioSource>();
        return sources;
    }

    /// <summary>
    /// Adds the sources before T so they are already on the object when T is added; with a clip
    /// name each source gets its own new clip of that name, otherwise none.
    /// </summary>
    static T WithSources<T>(string name, int sources, string clip = null) where T : Component
    {
        var go = new GameObject(name);
        foreach (var source in Sources(go, sources)) source.clip = clip == null ? null : Clip(clip);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Sorted so the result does not depend on which source a clip landed on, and empty when
    /// nothing plays; sources playing "scream" and "saw" give "saw scream".
    /// </summary>
    static string Playing(GameObject go) =>
        string.Join(" ", go.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).OrderBy(n => n));

    /// <summary>
    /// Stops every source in the scene so the next event starts from silence.
    /// </summary>
    static void StopAll() { foreach (var s in Object.FindObjectsOfType<AudioSource>()) s.Stop(); }

    /// <summary>
    /// A music object whose MusicManager gets the clip and has a source on the same object.
    /// </summary>
    static void MusicObject(AudioClip music)
    {
        var go = new GameObject("Music");
        go.AddComponent<AudioSource>();
        go.AddComponent<MusicManager>().music = music;
    }

    /// <summary>
    /// Single throws unless exactly one MusicManager exists, so every lookup also checks there is
    /// no second music object.
    /// </summary>
    static AudioSource MusicSource() => Object.FindObjectsOfType<MusicManager>().Single().musicSource;

    [Fact]
    public void SectorMusicStartsOnLoadPausesWithTheGameFadesOnDeathAndStartsAgainAfterTheReload()
    {
        AudioClip music = Clip("music"), saw = Clip("saw"), scream = Clip("scream");
        GameObject player = null;
        // The example sector with its player, death sounds, pause handling and level-loaded hook.
        StartScene(21, () =>
        {
            MusicObject(music);
            player = ExampleGame.BuildSector();
            Sources(player, 2);
            player.AddComponent<SoundPlayerMultiple>();
            var deathSounds = player.AddComponent<PlayerDeathSounds>();
            (deathSounds.sawSound, deathSounds.screamSound) = (saw, scream);
            new GameObject("PauseGame").AddComponent<PauseGame>()._nextLevelMenu = new GameObject("NextLevelMenu");
            new GameObject("LevelIsLoaded").AddComponent<LevelIsLoadedScript>();
        });
        AudioSource source = MusicSource();
        Assert.True(source.isPlaying);
        Assert.Same(music, source.clip);

        // The pause button pauses the music; UnPause resumes it within 0.2 s.
        EventManager.OnPauseGameButton();
        Assert.True(source.isPaused);
        Object.FindObjectsOfType<PauseGame>().Single().UnPause();
        UnityHost.Run(0.2f);
        Assert.True(source.isPlaying);

        // The player runs into the saw (death 9): its sounds play and the music fades.
        GameObject firstPlayer = player;
        // Within four seconds the player hits the saw: the music volume starts dropping while the
        // music still plays.
        Assert.True(UnityHost.RunUntil(() => source.volume < 1, 4));
        Assert.Equal("saw scream", Playing(firstPlayer));
        Assert.True(source.isPlaying);

        // The reload brings a new player within three seconds; the old source has stopped, while
        // the MusicManager found now plays at full volume, so it is looked up again rather than
        // read from source.
        Assert.True(UnityHost.RunUntil(() => player != firstPlayer, 3));
        Assert.False(source.isPlaying);
        Assert.True(MusicSource().isPlaying);
        Assert.Equal(1f, MusicSource().volume);
        NoScriptErrors();
    }

    [Fact]
    public void MusicPlaysOnThroughAFallOutPausesForAnAdvertAndFadesFourAndAHalfSecondsAfterAWin()
    {
        StartScene(21, () => MusicObject(Clip("music")));
        // This scene holds only the music object, so the level-loaded event is raised by hand.
        EventManager.OnLevelIsLoaded();
        AudioSource source = MusicSource();

        // Death 0 neither stops nor fades the music: after 1.2 s it still plays at full volume.
        EventManager.OnPlayerDeath(0);
        UnityHost.Run(1.2f);
        Assert.True(source.isPlaying);
        Assert.Equal(1f, source.volume);

        // An advert video pauses the music and the video's end resumes it.
        AdColony.OnVideoStarted();
        Assert.True(source.isPaused);
        AdColony.OnVideoFinished(true);
        Assert.True(source.isPlaying);

        // After a win the volume stays at 1 up to 4.45 s, is partway down by 4.95 s, and the music
        // has stopped by 5.55 s; the next level load restarts it at full volume.
        EventManager.OnPlayerWin(new OnWin());
        UnityHost.Run(4.45f);
        Assert.Equal(1f, source.volume);
        UnityHost.Run(0.5f);
        Assert.InRange(source.volume, 0.01f, 0.99f);
        UnityHost.Run(0.6f);
        Assert.False(source.isPlaying);
        EventManager.OnLevelIsLoaded();
        Assert.True(source.isPlaying && source.volume == 1f);
        NoScriptErrors();
    }

    [Fact]
    public void MenusGetOneMusicObjectThatGoesWhenASectorLoads()
    {
        // A prefab tagged Music that survives scene loads; its copies are what get counted.
        var prefab = UnityHost.CreatePrefab("MenuMusic");
        prefab.tag = "Music";
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<DontDestroy>();
        prefab.AddComponent<DestroyIfAcordingToIndex>();
        // Each scene's builder adds an OptimizeManagerMusic pointing at the prefab and the tag,
        // and the same builder is registered for builds 2, 3 and 21.
        Action menu = () =>
        {
            var optimize = new GameObject("OptimizeManagerMusic").AddComponent<OptimizeManagerMusic>();
            optimize.prefabObjcet = prefab.transform;
            optimize.tagName = "Music";
        };
        UnityHost.AddScene(3, "Level menu", menu);
        UnityHost.AddScene(21, "Sector", menu);
        StartScene(2, menu);
        // Two steps let the scene change and any destroy take effect before the tagged objects are
        // counted.
        int MusicObjects() { UnityHost.Step(); UnityHost.Step(); return GameObject.FindGameObjectsWithTag("Music").Length; }

        // Main menu, level menu and main menu again each hold one music object; the sector at
        // build 21 holds none.
        Assert.Equal(1, MusicObjects());
        EventManager.OnLoadLevelMenu();
        Assert.Equal(1, MusicObjects());
        EventManager.OnLoadMainMenu(false);
        Assert.Equal(1, MusicObjects());
        EventManager.OnChangeSceneIndex(21);
        EventManager.OnLoadScene();
        Assert.Equal(0, MusicObjects());
        NoScriptErrors();
    }

    [Fact]
    public void SoundPlayersPlayTheClipAskedForPauseAndResumeWithTheGameAndTheMultipleOneStopsOnReload()
    {
        // stopped is played and stopped before the pause, to check that resuming does not start it
        // again.
        SoundPlayerSimple simple = null, stopped = null;
        SoundPlayerMultiple multiple = null;
        StartScene(21, () =>
        {
            simple = WithSources<SoundPlayerSimple>("Simple", 1);
            stopped = WithSources<SoundPlayerSimple>("Stopped", 1);
            multiple = WithSources<SoundPlayerMultiple>("Multiple", 2);
        });
        AudioClip a = Clip("a"), b = Clip("b"), c = Clip("c");
        AudioSource one = simple.GetComponent<AudioSource>();
        AudioSource[] two = multiple.GetComponents<AudioSource>();

        // Looped play sets loop; random-pitch play on the same single source replaces the clip,
        // clears loop and picks a pitch in [2, 3].
        simple.PlaySoundLooped(a);
        Assert.True(one.isPlaying && one.loop && one.clip == a);
        simple.PlaySoundRandomPitch(b, 2f, 3f);
        Assert.True(one.isPlaying && !one.loop && one.clip == b);
        Assert.InRange(one.pitch, 2f, 3f);
        stopped.PlaySound(a);
        stopped.StopSound();

        // The multiple player puts a and b on its two sources; the 0.5 volume applies to the
        // source b took.
        multiple.PlaySoundLooped(a);
        multiple.PlaySound(b, 0.5f);
        Assert.Equal("a b", Playing(multiple.gameObject));
        Assert.Equal(0.5f, two[1].volume);
        multiple.PlaySoundRandomPitch(c, 2f, 3f);   // the oldest source is taken again
        Assert.True(two[0].clip == c && !two[0].loop);
        Assert.InRange(two[0].pitch, 2f, 3f);

        // Pause pauses every source; resume brings back only what was playing: b on the simple
        // player, b and c on the multiple one, nothing on the stopped one.
        EventManager.OnPauseGame(true);
        Assert.True(one.isPaused && two.All(s => s.isPaused));
        EventManager.OnPauseGame(false);
        Assert.Equal("b", Playing(simple.gameObject));
        Assert.Equal("b c", Playing(multiple.gameObject));
        Assert.Equal("", Playing(stopped.gameObject));

        // A level reload stops the multiple player's sources.
        EventManager.OnLevelReload(false);
        Assert.Equal("", Playing(multiple.gameObject));
        NoScriptErrors();
    }

    [Fact]
    public void PlayerTrapLevelEndAndMenuSoundsPlayOnTheirEvents()
    {
        GameObject player = null, gun = null, menu = null, charger = null, explosion = null;
        StartScene(21, () =>
        {
            // Three sources so a trap clip, the general death clip and the scream can play
            // together.
            player = WithSources<SoundPlayerMultiple>("Player", 3).gameObject;
            player.AddComponent<PlayJumpSounds>().jumps = new[] { Clip("jump") };
            player.AddComponent<PlayLandingSounds>().landings = new[] { Clip("land") };
            var deaths = player.AddComponent<PlayerDeathSounds>();
            (deaths.deathSound, deaths.screamSound, deaths.laserSound, deaths.lavaSound) = (Clip("death"), Clip("scream"), Clip("laser"), Clip("lava"));
            (deaths.sawSound, deaths.acidSound, deaths.flameDeathSound, deaths.crusherDeath) = (Clip("saw"), Clip("acid"), Clip("flame"), Clip("crusher"));

            gun = WithSources<SoundPlayerSimple>("Gun", 1).gameObject;
            gun.AddComponent<PlayGunSounds>().audioClip01 = Clip("shot");
            var enemy = gun.AddComponent<GunEnemy>();
            enemy.leftGun = new GameObject("LeftGun").transform;
            enemy.righttGun = new GameObject("RightGun").transform;

            menu = WithSources<SoundPlayerMultiple>("MenuSounds", 2).gameObject;
            menu.AddComponent<PlayClickButtonSound>().allclips = new[] { Clip("click0"), Clip("click1") };
            menu.AddComponent<UIPlayButtonSound>();

            // The charger's source already holds "charge"; chargerTime 1 and pitchMaxVaule 3 give
            // the delay and pitch range checked after the win.
            charger = WithSources<SoundPlayerSimple>("LevelEndCharger", 1, "charge").gameObject;
            var charge = charger.AddComponent<PlayLevelEndCharger>();
            (charge.chargerTime, charge.pitchMaxVaule) = (1f, 3f);
            // The explosion's source holds "boom", and its SoundPlayerSimple is added after the
            // explosion component.
            explosion = WithSources<PlayLevelEndExplosion>("LevelEndExplosion", 1, "boom").gameObject;
            explosion.AddComponent<SoundPlayerSimple>();
        });
        UnityHost.Step();
        var button = menu.GetComponent<UIPlayButtonSound>();
        // Each row raises one event and expects these clip names on that object. A jump with true
        // plays nothing and death 0 plays nothing; each other death code plays its trap clip and
        // the scream, some with the death clip too. With two click clips, PlaySound(5) gives
        // click0.
        var rows = new (Action raise, GameObject on, string expected)[]
        {
            (() => EventManager.OnPlayerJump(false), player, "jump"),
            (() => EventManager.OnPlayerJump(true), player, ""),
            (EventManager.OnPlayerLanding, player, "land"),
            (() => EventManager.OnPlayerDeath(0), player, ""),
            (() => EventManager.OnPlayerDeath(3), player, "laser scream"),
            (() => EventManager.OnPlayerDeath(4), player, "lava scream"),
            (() => EventManager.OnPlayerDeath(9), player, "saw scream"),
            (() => EventManager.OnPlayerDeath(10), player, "acid death scream"),
            (() => EventManager.OnPlayerDeath(11), player, "flame scream"),
            (() => EventManager.OnPlayerDeath(14), player, "crusher death scream"),
            (() => EventManager.OnPlayerDeath(19), player, "death scream"),
            (() => gun.GetComponent<GunEnemy>().StartDeathAction(), gun, "shot"),
            (() => button.PlaySound(1), menu, "click1"),
            (() => button.PlaySound(5), menu, "click0"),
        };
        foreach (var (raise, on, expected) in rows)
        {
            // Silence before each row so only the raised event's clips are named.
            StopAll();
            raise();
            UnityHost.Step();
            Assert.Equal(expected, Playing(on));
        }

        StopAll();
        // After a win the charger is silent at 0.9 s and loops by 1.5 s with pitch between 1.5 and
        // 3; teleporting stops it and plays the explosion.
        EventManager.OnPlayerWin(new OnWin());
        UnityHost.Run(0.9f);
        Assert.Equal("", Playing(charger));
        UnityHost.Run(0.6f);
        AudioSource charging = charger.GetComponent<AudioSource>();
        Assert.True(charging.isPlaying && charging.loop);
        Assert.InRange(charging.pitch, 1.5f, 3f);
        EventManager.OnPlayerIsTeleported();
        Assert.Equal("", Playing(charger));
        Assert.Equal("boom", Playing(explosion));
        NoScriptErrors();
    }

    [Fact]
    public void EnvironmentAndPlatformSoundsLoopWhileInViewAndStepsFollowTheRun()
    {
        GameObject environment = null, platformSound = null, feet = null;
        PlatformMove platform = null;
        StartScene(21, () =>
        {
            // A tagged visibility manager for the in-view checks below.
            new GameObject("VisibleManager") { tag = "VisibleManager" }.AddComponent<VisibleObjectsManager>();
            environment = WithSources<PlayEnvironmentSound>("Waterfall", 1, "water").gameObject;
            // The waterfall at x = 40 and the platform at x = 50 are the points the player
            // positions are measured from.
            environment.transform.position = new Vector3(40, 0);

            var platformObject = new GameObject("Platform");
            platformObject.transform.position = new Vector3(50, 0);
            platform = platformObject.AddComponent<PlatformMove>();
            var moving = platformObject.AddComponent<MovingEnemy>();
            moving.endPoint = platformObject.transform;
            // Disabled so the platform's movement script does not run and the platform stays at x
            // = 50.
            moving.enabled = false;
            platformSound = WithSources<SoundPlayerSimple>("PlatformSound", 1, "platform").gameObject;
            platformSound.transform.SetParent(platformObject.transform, false);
            platformSound.AddComponent<PlayPlatfromSound>();

            feet = new GameObject("Feet");
            var steps = feet.AddComponent<PlayerSoundsSteps>();
            steps.steps = new[] { Clip("step") };
            steps.leftFoot = feet.AddComponent<AudioSource>();
            steps.rightFoot = feet.AddComponent<AudioSource>();
        });
        AudioSource water = environment.GetComponent<AudioSource>(), hum = platformSound.GetComponent<AudioSource>();
        PlayerInfo.position = new Vector3(15, 0);
        UnityHost.Run(0.1f);
        Assert.True(water.isPlaying && water.loop);
        // At x = 15 the player is 25 from the waterfall; the volumes at 15 and 30 both fit (30 −
        // distance) / 30, giving 5/30 and 20/30. The platform, 35 away, stays silent.
        Assert.Equal(5f / 30f, water.volume, 3);
        Assert.False(hum.isPlaying);

        PlayerInfo.position = new Vector3(30, 0);
        UnityHost.Run(0.1f);
        Assert.Equal(20f / 30f, water.volume, 3);
        // At x = 30 the platform hum loops; the MovingAfterJump state raises its pitch into 1.1 to
        // 2 within 0.2 s.
        Assert.True(hum.isPlaying && hum.loop);
        platform.platformMoveState = PlatformMove.PlatformMoveState.MovingAfterJump;
        UnityHost.Run(0.2f);
        Assert.InRange(hum.pitch, 1.1f, 2f);

        // At x = 75 both sounds stop, and the platform sound source is also disabled.
        PlayerInfo.position = new Vector3(75, 0);
        UnityHost.Run(1f);
        Assert.False(water.isPlaying);
        Assert.False(hum.isPlaying || hum.enabled);

        // Both feet play steps while running; a jump silences them within 0.65 s, landing brings
        // one step back, and pause and resume follow it.
        Assert.Equal("step step", Playing(feet));
        EventManager.OnPlayerJump(false);
        UnityHost.Run(0.65f);
        Assert.Equal("", Playing(feet));
        EventManager.OnPlayerLanding();
        UnityHost.Run(0.1f);
        Assert.Equal("step", Playing(feet));
        EventManager.OnPauseGame(true);
        Assert.Equal("", Playing(feet));
        EventManager.OnPauseGame(false);
        Assert.Equal("step", Playing(feet));
        NoScriptErrors();
    }

    [Fact]
    public void SoundsManagerPlaysOnTheFirstFreeSourceHoldsThroughAnAdvertAndStopsOnReload()
    {
        AudioSource[] sources = null;
        StartScene(21, () =>
        {
            var go = new GameObject("SoundsManager");
            sources = Sources(go, 4);
            var manager = go.AddComponent<SoundsManager>();
            (manager.audioSource1, manager.audioSource2, manager.audioSource3, manager.audioSource4) = (sources[0], sources[1], sources[2], sources[3]);
            (manager.jumpSound, manager.starSound, manager.landingSound) = (Clip("jump"), Clip("star"), Clip("land"));
            (manager.deathSound1, manager.deathSound2) = (Clip("death1"), Clip("death2"));
        });
        // One entry per source in order, "-" for a silent one.
        string Names() => string.Join(" ", sources.Select(s => s.isPlaying ? s.clip.name : "-"));

        // Each sound takes the first source not playing: jump, star and land fill the first three,
        // and death 7 fills the fourth.
        EventManager.OnPlayerJump(false);
        EventManager.OnPickUpStar(Vector3.zero);
        EventManager.OnPlayerLanding();
        Assert.Equal("jump star land -", Names());
        EventManager.OnPlayerDeath(7);
        Assert.Equal("jump star land death1", Names());

        // An advert silences all four, and its end brings the same four back.
        AdColony.OnVideoStarted();
        Assert.Equal("- - - -", Names());
        AdColony.OnVideoFinished(true);
        Assert.Equal("jump star land death1", Names());

        // A reload silences all four; after a frame death 0 plays two clips on the first two free
        // sources and death 1 fills the last two.
        EventManager.OnLevelReload(false);
        Assert.Equal("- - - -", Names());
        UnityHost.Step();
        EventManager.OnPlayerDeath(0);
        Assert.Equal("death1 death2 - -", Names());
        EventManager.OnPlayerDeath(1);
        Assert.Equal("death1 death2 death1 death2", Names());
        NoScriptErrors();
    }
}
