// The start: plays the host's part that Unity plays for the game. It builds in code, from the game's
// own components, the scenes a first run reaches (scene 0, the tutorial intro, a short sector for the
// sector build indices), runs frames at the fixed step, takes taps from standard input (one line a
// tap: the seconds of play at which the finger goes down and up, e.g. "3.1 3.3") and prints one line
// per game event. It ends when the game asks for a scene it does not build, or after 60 s of play.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class ExampleGame
{
    public const int SceneCount = 27;

    /// <summary>Registers the scenes this example builds: 0, 4 and the sectors (8 to 26).</summary>
    public static void AddScenes()
    {
        UnityHost.SceneCount = SceneCount;
        UnityHost.AddScene(0, "Init", () =>
        {
            var init = new GameObject("InitSceneManager");
            init.AddComponent<InitSceneManager>();
            init.AddComponent<LaunchCounter>();
        });
        UnityHost.AddScene(4, "Tutorial", () => new GameObject("InitAnimation").AddComponent<InitAnimation>());
        for (int i = PlayerInfo.firstLevelBuildIndex; i < SceneCount; i++) UnityHost.AddScene(i, "Sector", () => BuildSector());
    }

    public static GameObject Box(string name, string tag, Vector3 position, Vector2 size, bool trigger, Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        if (parent != null) go.transform.SetParent(parent);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    public static void Platform(Transform ground, float left, float right, float top) =>
        Box("Platform", "Untagged", new Vector3((left + right) / 2, top - 0.5f), new Vector2(right - left, 1), false, ground)
            .AddComponent<PlatformEnemy>();

    static void DeathEffect(int deathNumber)
    {
        var effect = UnityHost.CreatePrefab("Death " + deathNumber);
        effect.AddComponent<DeathNumber>().deathNumber = deathNumber;
        var particle = UnityHost.CreatePrefab("Particle");
        particle.AddComponent<ParticleSystem>();
        effect.AddComponent<PlayOneParticle>().particle = particle.transform;
        var play = new GameObject("PlayDeathAnimation " + deathNumber).AddComponent<PlayDeathAnimation>();
        play.deathObject = effect;
        play.timeToRealod = 1f;
        play.stopMoveTime = 0.3f;
    }

    static Transform Point(Transform player, string name, float x)
    {
        var point = new GameObject(name).transform;
        point.SetParent(player, false);
        point.localPosition = new Vector3(x, -0.5f);
        return point;
    }

    /// <summary>A short sector: a run, a step down, a saw, a star, a gap to jump and the level end.
    /// Returns the player.</summary>
    public static GameObject BuildSector()
    {
        var ground = new GameObject("GroundColliders") { tag = "GroundColliders" }.transform;
        Platform(ground, -12, 30, 0);
        Platform(ground, 30, 50, -2);
        Platform(ground, 54, 90, -2);

        var saw = Box("Saw", "Untagged", new Vector3(22, 0.5f), new Vector2(0.8f, 0.8f), true);
        saw.layer = LayerMask.NameToLayer("Enemies");
        saw.AddComponent<SawEnemy>().audioSource = saw.AddComponent<AudioSource>();
        Box("Star", "Star", new Vector3(10, 0.5f), new Vector2(0.5f, 0.5f), true);

        new GameObject("VisibleManager") { tag = "VisibleManager" }.AddComponent<VisibleObjectsManager>();
        var end = new GameObject("LevelEndPoint") { tag = "LevelEndPoint" };
        end.transform.position = new Vector3(80, -1.5f);
        end.AddComponent<LevelEnd>();

        new GameObject("ProgressManager").AddComponent<ProgressManager>();
        foreach (int death in new[] { 1, 7, 9 }) DeathEffect(death);
        return Player();
    }

    /// <summary>The player at x 8 (PlayerMove starts it 8 to the left), its collider one unit wide.</summary>
    public static GameObject Player()
    {
        var player = Box("Player", "Player", new Vector3(8, 0.5f), new Vector2(1, 1), false);
        player.AddComponent<PlayerSpeed>();
        player.AddComponent<InputManager>();
        player.AddComponent<PlayerInfo>();
        player.AddComponent<EnemyCollision>();
        player.AddComponent<PickUpStars>();
        player.AddComponent<PlatformCollision>();
        var move = player.AddComponent<PlayerMove>();
        move.bottomLeftPoint = Point(player.transform, "BottomLeft", -0.5f);
        move.bottomRightPoint = Point(player.transform, "BottomRight", 0.5f);
        var mesh = new GameObject("Mesh");
        mesh.transform.SetParent(player.transform, false);
        mesh.AddComponent<MeshRenderer>();
        var playerDeath = player.AddComponent<PlayerDeath>();
        playerDeath.mesh = mesh;
        playerDeath.projector = player.AddComponent<Projector>();
        return player;
    }
}

public static class Program
{
    public const float PlaySeconds = 60f;

    public static int Main()
    {
        var taps = new List<(float down, float up)>();
        if (Console.IsInputRedirected)
            for (string line; (line = Console.ReadLine()) != null;)
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float down)
                    && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float up))
                    taps.Add((down, up));
                else if (parts.Length > 0) Console.Error.WriteLine("ignored tap line: " + line);
            }

        UnityHost.Reset();
        ExampleGame.AddScenes();
        float clock = 0;
        void Say(string text) => Console.WriteLine(clock.ToString("0.00", CultureInfo.InvariantCulture) + " " + text);
        UnityHost.SceneLoaded += index => Say("scene loaded " + index);
        EventManager.onPlayerJump += repeated => Say("jump");
        EventManager.onPlayerLanding += () => Say("landing");
        EventManager.onPickUpStar += position => Say("star");
        EventManager.onPlayerDeath += number => Say("death " + number);
        EventManager.onPlayerWin += win => Say("win, stars " + win.stars);

        UnityHost.Start(0);
        while (clock < PlaySeconds && UnityHost.UnbuiltSceneRequested == null)
        {
            Input.SetMouseButton(0, taps.Any(t => clock >= t.down && clock < t.up));
            UnityHost.Step();
            clock += UnityHost.FrameStep;
        }
        Say(UnityHost.UnbuiltSceneRequested is int asked ? "the game asks for scene " + asked + ", which this example does not build" : "end of play");
        return 0;
    }
}
