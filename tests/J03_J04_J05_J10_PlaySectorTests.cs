/*
 * Plays sector 01 built in code and checks the player's run. SectorTest lays out platforms, the
 * visibility manager, the end point and the player, and logs jump, landing and death events and
 * reported enemy positions. Each test then compares the log with the distances and times it
 * expects: running, stepping down, a tapped jump, falling off the end, a gun trap, the example
 * saw's death and reload, and visibility calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A sector built in code as the Unity scene holds it, and a log of the player's events.</summary>
public abstract class SectorTest : GameTest
{
    protected GameObject player;
    protected readonly List<string> log = new List<string>();
    protected readonly List<Vector3> enemyPositions = new List<Vector3>();
    /// <summary>
    /// Index 8 in the stub's layer table; traps are put on it.
    /// </summary>
    protected static readonly int Enemies = LayerMask.NameToLayer("Enemies");
    protected float X => player.transform.position.x;
    protected float Y => player.transform.position.y;
    protected int Count(string e) => log.Count(l => l == e);

    protected SectorTest()
    {
        // The base constructor has already restored the static fields, so these handlers come
        // after that reset and log from the scene's first frame.
        EventManager.onPlayerJump += repeated => log.Add("jump");
        EventManager.onPlayerBigJump += () => log.Add("big jump");
        EventManager.onPlayerLanding += () => log.Add("landing");
        EventManager.onPlayerDeath += number => log.Add("death " + number);
        EventManager.onEnemyPosition += enemyPositions.Add;
    }

    protected static GameObject Box(string name, float x, float y, float width, float height, bool trigger, Transform parent = null) =>
        ExampleGame.Box(name, "Untagged", new Vector3(x, y), new Vector2(width, height), trigger, parent);

    /// <summary>
    /// A square trigger box of the given size at (x, y), put on the Enemies layer before the trap
    /// component is added.
    /// </summary>
    protected static GameObject Trap<T>(float x, float y = 0.5f, float size = 0.6f) where T : Component
    {
        var trap = Box(typeof(T).Name, x, y, size, size, true);
        trap.layer = Enemies;
        trap.AddComponent<T>();
        return trap;
    }

    /// <summary>Loads sector 01 with platforms given as (left, right, top) triples; the player starts at x 0 on
    /// the first one. <paramref name="more"/> adds the objects a test needs to the same scene.</summary>
    protected void Sector(Action more, params float[] platforms)
    {
        StartScene(21, () =>
        {
            var ground = new GameObject("GroundColliders") { tag = "GroundColliders" }.transform;
            for (int i = 0; i < platforms.Length; i += 3) ExampleGame.Platform(ground, platforms[i], platforms[i + 1], platforms[i + 2]);
            new GameObject("VisibleManager") { tag = "VisibleManager" }.AddComponent<VisibleObjectsManager>();
            new GameObject("LevelEndPoint") { tag = "LevelEndPoint" }.transform.position = new Vector3(1000, 0);

            player = ExampleGame.Player();
            more?.Invoke();
        });
    }

    /// <summary>
    /// Waits up to ten seconds for from, then holds the tap until one more jump is logged, within a
    /// second, and lets go, so a call asks for a single jump.
    /// </summary>
    protected void Tap(Func<bool> from)
    {
        Assert.True(UnityHost.RunUntil(from, 10));
        Input.SetMouseButton(0, true);
        int jumps = Count("jump");
        Assert.True(UnityHost.RunUntil(() => Count("jump") > jumps, 1));
        Input.SetMouseButton(0, false);
    }
}

/// <summary>Records what VisibleObjectsManager tells it, with the player's x at that moment.</summary>
public class RecordedVisual : MonoBehaviour, IVisualizable
{
    public readonly List<(string call, float playerX)> calls = new List<(string, float)>();
    public Vector2 TransformPosition => transform.position;
    public void ObjectIsVisible() => calls.Add(("visible", PlayerInfo.position.x));
    public void ObjectIsInvisilbe() => calls.Add(("invisible", PlayerInfo.position.x));
    public void AddToTheVisibleList() => GameObject.FindWithTag("VisibleManager").GetComponent<VisibleObjectsManager>().Add(this);
    void Awake() => AddToTheVisibleList();
}

// J3 run and jump, J4 traps, J5 death and reload, J10 objects by distance: one run of each job.
public class J03_J04_J05_J10_PlaySectorTests : SectorTest
{
    [Fact]
    public void J3_RunsAtItsSpeedStepsDownJumpsAGapOnATapAndDiesOnceOffTheLastPlatform()
    {
        Transform camera = null;
        // Platforms: -30 to -12 at top 1 behind the start, -12 to 30 at 0 where it starts, then 30
        // to 50 and 54 to 70 at -2, with a gap from 50 to 54.
        Sector(() => camera = new GameObject("Camera").AddComponent<CameraMove>().transform, -30, -12, 1, -12, 30, 0, 30, 50, -2, 54, 70, -2);
        Assert.Equal(0, X);
        UnityHost.Run(1);
        Assert.InRange(X, 10.8f, 11.2f); // sector 01 on normal: 11 a second
        Assert.Equal(0.5f, Y);
        Assert.Equal(0, camera.position.y); // the platform it starts on, not the one behind

        // Stepping down to the third platform logs a landing without a jump; Y -1.5 is its top -2
        // plus the same 0.5 the player stood above 0.
        Assert.True(UnityHost.RunUntil(() => Count("landing") == 1, 3));
        Assert.InRange(X, 30, 34);
        Assert.Equal(-1.5f, Y, 3);
        Assert.DoesNotContain("jump", log);

        Tap(() => X > 48.7f);
        Assert.True(UnityHost.RunUntil(() => Count("landing") == 2, 1));
        Assert.InRange(X, 53.5f, 55);
        Assert.Equal(-1.5f, Y, 3);
        Assert.Equal(X, camera.position.x);

        Assert.True(UnityHost.RunUntil(() => log.Any(l => l.StartsWith("death")), 3));
        Assert.True(X > 70);
        UnityHost.Run(1);
        Assert.Equal(new[] { "landing", "jump", "landing", "death 1" }, log);

        // After a rewind the run starts again; a tap at the end of a short last platform jumps off it.
        log.Clear();
        // The last platform runs only from 30 to 32, so a tap past 30.8 comes at its end.
        Sector(() => player.AddComponent<Rewind>(), -12, 20, 0, 20, 30, 0, 30, 32, 0);
        Assert.True(UnityHost.RunUntil(() => X > 25, 3));
        Press(KeyCode.M);
        Tap(() => X > 30.8f);
        Assert.True(UnityHost.RunUntil(() => log.Contains("death 1"), 3));
        NoScriptErrors();
    }

    [Fact]
    public void J4_AGunOnTheWayKillsWithItsNumberAndReportsItsOwnPosition()
    {
        GunEnemy gun = null;
        Sector(() =>
        {
            // The gun at x 15 kills the player as it reaches it, and the death carries 13.
            gun = Trap<GunEnemy>(15).GetComponent<GunEnemy>();
            gun.leftGun = new GameObject("Left").transform;
            gun.righttGun = new GameObject("Right").transform;
        }, -12, 20, 0, 20, 40, 0);
        var shots = new List<int>();
        GunEnemy.onShot += shots.Add;
        Assert.True(UnityHost.RunUntil(() => log.Count > 0, 2));
        Assert.InRange(X, 13.5f, 15);
        Assert.Equal(new[] { "death 13" }, log);
        Assert.Equal(new[] { new Vector3(15, 0.5f) }, enemyPositions);
        Assert.True(PlayerInfo.death);
        UnityHost.Run(1);
        // After the death the gun keeps reporting shots, alternating 1 and 2, five of each within
        // the second.
        Assert.Equal(new[] { 1, 2, 1, 2, 1, 2, 1, 2, 1, 2 }, shots);
        NoScriptErrors();
    }

    [Fact]
    public void J5_TheExampleSawDeathPlaysItsEffectStopsAndHidesThePlayerAndReloadsTheSector()
    {
        StartScene(21, () => player = ExampleGame.BuildSector());
        var loads = new List<int>();
        UnityHost.SceneLoaded += loads.Add;
        Assert.True(UnityHost.RunUntil(() => log.Contains("death 9"), 4));
        var first = player;
        UnityHost.Step();
        UnityHost.Step();
        var playing = UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Where(p => p.isPlaying).ToList();
        Assert.Equal("Death 9(Clone)", Assert.Single(playing).transform.parent.name);
        Assert.False(first.GetComponent<PlayerDeath>().mesh.GetComponent<MeshRenderer>().enabled);
        Assert.False(first.GetComponent<Collider2D>().enabled);

        // The player stops within 0.35 seconds of the death and no reload has come yet; the reload
        // of 21 comes within the next 0.4 seconds, with a new player near x 0.
        UnityHost.Run(0.35f);
        float stoppedAt = X;
        UnityHost.Run(0.3f);
        Assert.Equal(stoppedAt, X);
        Assert.Equal(0f, PlayerMove.speed);
        Assert.Empty(loads);

        UnityHost.Run(0.4f);
        Assert.Equal(new[] { 21 }, loads);
        Assert.False(first);
        player = GameObject.FindWithTag("Player");
        Assert.InRange(X, 0, 1);
        Assert.False(PlayerInfo.death);
        NoScriptErrors();
    }

    [Fact]
    public void J10_ObjectsAreToldVisibleWithinThirtyAndInvisibleTwentyBehind()
    {
        RecordedVisual saw = null;
        // The saw at x 45 is first told visible with the player near x 15, 30 ahead, and told
        // invisible once near x 65, 20 behind; more than 200 calls show it is told visible again
        // and again in between.
        Sector(() => (saw = new GameObject("Saw").AddComponent<RecordedVisual>()).transform.position = new Vector3(45, 0), -12, 20, 0, 20, 80, 0);
        UnityHost.Run(6.5f);
        Assert.InRange(saw.calls.First().playerX, 15, 15.4f);
        Assert.Equal(("invisible", 1), (saw.calls.Last().call, saw.calls.Count(c => c.call == "invisible")));
        Assert.InRange(saw.calls.Last().playerX, 65, 65.4f);
        Assert.True(saw.calls.Count > 200);
        NoScriptErrors();
    }
}
