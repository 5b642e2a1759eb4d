/*
 * Tests a platform that dips and lifts, a vehicle that carries the player, a moving enemy that
 * starts late, and the distance states of a watcher, each inside a sector built by the SectorTest
 * Sector helper. Each test adds the components under test in the setup lambda and keeps references
 * from there. It then advances the simulated host with Run or RunUntil, samples positions on every
 * step, and asserts their ranges. RecordedStates implements IOnStateChange and logs each callback
 * with the player's x, so one test can check both the order of the states and where each one
 * fired.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Records the calls of CheckPlayerDistance, with the player's x at each.</summary>
public class RecordedStates : MonoBehaviour, IOnStateChange
{
    /// <summary>
    /// Ordered log of callbacks, each with the player's x at the moment it arrived.
    /// </summary>
    public readonly List<(string call, float playerX)> calls = new List<(string, float)>();
    /// <summary>
    /// The player is looked up by tag on every callback, so the x is read at call time and never
    /// cached.
    /// </summary>
    void Add(string call) => calls.Add((call, GameObject.FindWithTag("Player").transform.position.x));
    public void OnAway() => Add("away");
    public void OnClose() => Add("close");
    public void OnVisible() => Add("visible");
    public void OnOut() => Add("out");
    public void OnInvisible() => Add("invisible");
}

// J10: moving platforms, vehicles and enemies, and the distance states.
public class J10_DistanceTests : SectorTest
{
    [Fact]
    public void APlatformDipsWhenThePlayerJumpsOffItAndLiftsWhenThePlayerFallsOffIt()
    {
        Transform platform = null;
        Sector(() =>
        {
            // Takes the leftmost PlatformEnemy, the first one along the player's path.
            platform = Object.FindObjectsOfType<PlatformEnemy>().OrderBy(p => p.transform.position.x).First().transform;
            // PlatformMove is given the platform's own collider.
            platform.gameObject.AddComponent<PlatformMove>().platformCollider = platform.GetComponent<Collider2D>();
        }, -12, 30, 0, 30, 60, -2);
        // low starts at 0 and high at -1, so Mathf.Min and Mathf.Max keep only the extremes the
        // platform actually reaches around its rest height of about -0.5.
        float low = 0, high = -1;
        // The tap fires once X passes 8, which the test's name calls the jump off the platform.
        Tap(() => X > 8);
        // Keeps the lowest platform y seen on each step until the first landing, which must come
        // within 1 s.
        Assert.True(UnityHost.RunUntil(() => { low = Mathf.Min(low, platform.position.y); return Count("landing") == 1; }, 1));
        // The dip bottoms out about a unit below the rest height: -1.5 to -1.4 against -0.5.
        Assert.InRange(low, -1.5f, -1.4f);
        UnityHost.Run(0.5f);
        // Half a second later the platform is back at rest, within 0.06.
        Assert.InRange(platform.position.y, -0.56f, -0.44f);
        // The second landing, after falling off, must come within 3 s; high records the lift,
        // which the next line expects about a unit above rest.
        Assert.True(UnityHost.RunUntil(() => { high = Mathf.Max(high, platform.position.y); return Count("landing") == 2; }, 3));
        Assert.InRange(high, 0.4f, 0.5f);
        UnityHost.Run(0.5f);
        Assert.InRange(platform.position.y, -0.56f, -0.44f);
        NoScriptErrors();
    }

    [Fact]
    public void AVehicleSetsOffAsThePlayerReachesItAndCarriesItToItsEnd()
    {
        Transform hull = null;
        Sector(() =>
        {
            // Builds the vehicle: a hull at (20, -0.5) under Boat, two corner points on the hull,
            // and a route from x 20 to x 35.
            var vehicle = At("Boat", 20).AddComponent<MovingVehicle>();
            hull = vehicle.vehicle = At("Hull", 20, -0.5f, vehicle).transform;
            vehicle.lefToptVehiclePoint = At("Top left", 19, 0, hull).transform;
            vehicle.rightBottomVehiclePoint = At("Bottom right", 21, -1, hull).transform;
            vehicle.startPoint = At("Start", 20).transform;
            vehicle.endPoint = At("End", 35).transform;
        }, -12, 20, 0, 20, 80, 0);
        var onBoard = new List<bool>();
        // Records each value the vehicle event sends, so the test can check that exactly one
        // boarding and one leaving are reported.
        EventManager.onPlayerIsOnVehicle += onBoard.Add;
        Assert.True(UnityHost.RunUntil(() => onBoard.Count > 0, 3));
        // The player's offset from the hull at boarding, expected within 0.2.
        float offset = hull.position.x - X;
        Assert.InRange(offset, -0.2f, 0.2f);
        // On every step the offset must stay the same to 3 decimals, so the player rides with the
        // hull; the 15 units to x 34.5 must be covered within 2 s.
        Assert.True(UnityHost.RunUntil(() => { Assert.Equal(offset, hull.position.x - X, 3); return hull.position.x > 34.5f; }, 2));
        UnityHost.Run(0.5f);
        // The hull stops exactly on the end point, at x 35.
        Assert.Equal(35, hull.position.x);
        Assert.Equal(new[] { true, false }, onBoard);
        NoScriptErrors();
    }

    [Fact]
    public void AMovingEnemyStartsInTimeToMeetThePlayerAtItsEndPoint()
    {
        Transform saw = null;
        Sector(() =>
        {
            saw = Trap<SawEnemy>(40, 6).transform;
            // The SawEnemy is given an AudioSource to play through.
            saw.GetComponent<SawEnemy>().audioSource = saw.gameObject.AddComponent<AudioSource>();
            var move = saw.gameObject.AddComponent<MovingEnemy>();
            move.endPoint = At("Saw end", 40, 0.5f).transform;
            move.moveDuration = 0.5f;
        }, -12, 20, 0, 20, 80, 0);
        // While the player is still short of x 34, the saw must not have left its start height of
        // 6.
        Assert.True(UnityHost.RunUntil(() => X > 34, 4));
        Assert.Equal(6, saw.position.y);
        Assert.True(UnityHost.RunUntil(() => log.Count > 0, 1));
        // The only logged event is a death, which comes between x 39 and 40 while the saw is near
        // its end point at y 0.5, so it started in time to arrive with the player.
        Assert.Equal(new[] { "death 9" }, log);
        Assert.InRange(X, 39, 40);
        Assert.InRange(saw.position.y, 0.5f, 1.3f);
        NoScriptErrors();
    }

    [Fact]
    public void CheckPlayerDistanceTellsItsPartsEachStateAsThePlayerComesAndPasses()
    {
        RecordedStates states = null;
        Sector(() =>
        {
            var go = At("Watcher", 60);
            go.AddComponent<SpriteRenderer>();
            // CheckPlayerDistance and RecordedStates sit on the same object as the sprite, at x
            // 60.
            go.AddComponent<CheckPlayerDistance>();
            states = go.AddComponent<RecordedStates>();
        }, -12, 20, 0, 20, 100, 0);
        UnityHost.Run(7.5f);
        Assert.Equal(new[] { "away", "close", "visible", "out", "invisible" }, states.calls.Select(c => c.call));
        var expected = new[] { 0f, 15, 30, 60, 70 };
        // Each state fires within 0.5 of its x: away at 0, close at 15 (45 before the watcher),
        // visible at 30, out at 60 (on the watcher), and invisible at 70 (10 past it).
        for (int i = 0; i < expected.Length; i++) Assert.InRange(states.calls[i].playerX, expected[i] - 0.5f, expected[i] + 0.5f);
        NoScriptErrors();
    }
}
