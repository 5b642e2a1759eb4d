/*
 * Checks the rules behind the trap scripts. A table lists each trap placed at x 3 with the death
 * number it must log, the position it must report, and a builder that wires the trap's parts and
 * returns a probe of its visible action. The first test rebuilds the sector for every row, waits
 * for the first log entry, and checks the death, the player's state and the reported positions.
 * The second covers deaths from running into obstacles. The third checks which extra trap groups
 * LevelDifficultUI turns on for each difficulty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J4: the rules the traps rest on.
public class J04_TrapTests : SectorTest
{
    /// <summary>
    /// Adds SoundPlayerSimple and returns an AudioSource added to the same object, so a probe can
    /// watch isPlaying for traps that sound through that object.
    /// </summary>
    static AudioSource Sound(GameObject go) => go.AddComponent<SoundPlayerSimple>().gameObject.AddComponent<AudioSource>();
    /// <summary>
    /// Places a trap of type T at x 3 and height y (default 0.5) and returns its component, so a
    /// builder can fill in its fields.
    /// </summary>
    static T On<T>(float y = 0.5f) where T : Component => Trap<T>(3, y).GetComponent<T>();
    static readonly Vector3 at = new Vector3(3, 0.5f);
    /// <summary>
    /// Probe for traps whose action the table does not check; it always reports true.
    /// </summary>
    static readonly Func<bool> none = () => true;

    /// <summary>Each IEnemy at x 3: its death number, the position it reports and what its StartDeathAction shows.</summary>
    static readonly (int death, Vector3 at, Func<Func<bool>> make)[] traps =
    {
        (10, at, () => { var t = On<AcidEnemy>(); var p = t.particleSystem = t.gameObject.AddComponent<ParticleSystem>(); return () => p.isPlaying; }),
        (14, new Vector3(3, 0), () => { var c = On<CrusherEnemy>(1); c.transform.SetParent(At("Crusher", 3).transform); c.topTube = At("Top", 100).transform;
            // The probe listens to the static onTopRotator event and passes once the crusher hands
            // over its own top tube.
            c.bottomTube = At("Bottom", 100).transform; Transform rotated = null; CrusherEnemy.onTopRotator += tube => rotated = tube; return () => rotated == c.topTube; }),
        (8, at, () => { var f = On<FanEnemy>(); f.gameObject.AddComponent<MeshRenderer>(); f.fanObject = At("Fan", 100);
            f.destroyedFanGO = At("Broken fan", 100); return () => !f.fanObject.activeSelf && f.destroyedFanGO.activeSelf; }),
        (11, at, () => { On<FlameEnemy>(); return none; }),
        (5, at, () => { On<GilotinaEnemy>(); return none; }),
        (5, new Vector3(3.5f, 2), () => { var g = On<GilotinaSideEnemy>(); g.gilotinaCollider = At("Blade", 100);
            g.gilotinaJoint = At("Joint", 3.5f, 2).transform; return () => g.gilotinaCollider.activeSelf; }),
        (0, at, () => { var g = On<GunEnemyTrigger>(); var sound = Sound(g.gameObject); g.deathCollider = At("Shots", 100).AddComponent<BoxCollider2D>();
            g.leftGun = At("Left", 100).transform; g.righttGun = At("Right", 100).transform; return () => g.deathCollider.enabled && sound.isPlaying; }),
        (0, at, () => { var h = On<HammerEnemy>(); h.hammer = At("Hammer", 3, 5).transform;
            h.deathTrigger = At("Hammer death", 100).AddComponent<BoxCollider2D>(); return () => h.deathTrigger.isTrigger && h.hammer.position.y < 5; }),
        (6, new Vector3(3, 2), () => { var h = On<HammerEnamyDeath>();
            h.transform.SetParent(At("Hammer", 3, 2).transform); var sound = Sound(h.gameObject); return () => sound.isPlaying; }),
        (0, at, () => { var spike = At("Spike", 100); var box = spike.AddComponent<BoxCollider2D>(); var mesh = At("Mesh", 100, 0, spike.transform);
            // The spike and its mesh sit at x 100, away from the run; the probe only checks that
            // the renderer ended up on and the box became a trigger.
            var renderer = mesh.AddComponent<MeshRenderer>(); mesh.AddComponent<HiddenEnemieMove>(); On<HiddenEnemy>().enemies = new[] { spike }; return () => renderer.enabled && box.isTrigger; }),
        (3, at, () => { On<LaserEnemie>().laserParticles = new Transform[0]; return none; }),
        (4, at, () => { On<LavaEnemie>(); return none; }),
        (9, at, () => { var t = On<SawEnemy>(); var a = t.audioSource = t.gameObject.AddComponent<AudioSource>(); return () => a.pitch != 1; }),
        (12, at, () => { var sound = Sound(On<TrapDoorEnemy>().gameObject); return () => sound.isPlaying; }),
        (2, at, () => { var t = On<TriangleEnemie>(); var filter = t.gameObject.AddComponent<MeshFilter>();
            // Passes when the MeshFilter holds the first of the two broken meshes.
            var broken = t.gameObject.AddComponent<BrokenEnemies>(); broken.brokens = new[] { new Mesh(), new Mesh() }; return () => filter.mesh == broken.brokens[0]; }),
        (0, at, () => { var w = On<WallEnemieTrigger>(); w.wall = At("Wall", 5, -3).transform; w.wallCollider = w.wall.gameObject.AddComponent<BoxCollider2D>();
            // The wall starts at y -3 with endPos 3. The probe needs it to have risen above -3,
            // with its collider on and the sound playing.
            w.endPos = 3; var sound = Sound(w.gameObject); return () => w.wallCollider.enabled && sound.isPlaying && w.wall.position.y > -3; }),
        (5, at, () => { On<WatherEnenmie>(); return none; }),
        (0, at, () => { var spike = At("Spike", 100); var box = spike.AddComponent<BoxCollider2D>(); var renderer = spike.AddComponent<MeshRenderer>();
            // Passes when both the spike's box and its renderer have been turned off.
            On<DestroyEnemies>().enemies = new[] { spike }; return () => !box.enabled && !renderer.enabled; }),
    };

    [Fact]
    public void EachTrapKillsWithItsOwnNumberAndPositionAndStartsItsAction_NumberZeroKillsNobody()
    {
        foreach (var (death, at, make) in traps)
        {
            // log and enemyPositions are shared lists, so they are cleared for each row; otherwise
            // entries from earlier rows would break the exact comparisons below.
            log.Clear();
            enemyPositions.Clear();
            Func<bool> acted = null;
            // The builder runs inside the sector setup, so the probe is captured after the trap
            // exists.
            Sector(() => acted = make(), -12, 20, 0, 20, 40, 0);
            // Waits up to one second for the first entry, then runs 0.1 second more so the action
            // shows and any second entry would be caught by the exact check.
            Assert.True(UnityHost.RunUntil(() => log.Count > 0, 1));
            UnityHost.Run(0.1f);
            Assert.Equal(new[] { "death " + death }, log);
            Assert.True(acted(), "the action of the trap with death number " + death);
            // Death number 0 must leave PlayerInfo.death false and the player's collider enabled;
            // any other number must do the opposite.
            Assert.Equal(death != 0, PlayerInfo.death);
            Assert.Equal(death == 0, player.GetComponent<Collider2D>().enabled);
            // Every reported position must equal the row's position, and a killing trap must
            // report at least one.
            if (death == 0) Assert.Empty(enemyPositions);
            else Assert.All(enemyPositions, p => Assert.Equal(at, p));
            Assert.Equal(death != 0, enemyPositions.Count > 0);
        }
        NoScriptErrors();
    }

    [Fact]
    public void RunningIntoABlockOrTheSideOfAPlatformAcrossAGapKills()
    {
        // With these platforms the player must stop between x 19 and 20, log death 7, and report
        // (19.8, 1) as the enemy position.
        Sector(null, -12, 20, 0, 20, 40, 1);
        Assert.True(UnityHost.RunUntil(() => log.Count > 0, 3));
        Assert.InRange(X, 19, 20);
        Assert.Equal(new[] { "death 7" }, log);
        Assert.Equal(new[] { new Vector3(19.8f, 1) }, enemyPositions);

        log.Clear();
        enemyPositions.Clear();
        // With the next platform starting at 23, the player falls below 0, and death 7 is reported
        // at (22.8, 0).
        Sector(null, -12, 20, 0, 23, 40, 0);
        Assert.True(UnityHost.RunUntil(() => log.Count > 0, 3));
        Assert.Equal(new[] { "death 7" }, log);
        Assert.Equal(new[] { new Vector3(22.8f, 0) }, enemyPositions);
        Assert.True(Y < 0);

        log.Clear(); // starting on the second platform
        // Three platform spans with the start on the second one, so death 7 must also come when
        // the first platform is left behind.
        Sector(null, -30, -5, 0, -5, 20, 0, 20, 40, 1);
        Assert.True(UnityHost.RunUntil(() => log.Count > 0, 3));
        Assert.Equal(new[] { "death 7" }, log);
        NoScriptErrors();
    }

    [Fact]
    public void TheExtraTrapsAreOnOnHardAndInsaneOnly()
    {
        // Each tuple holds a difficulty and the expected activeSelf of the hard and insane groups.
        foreach (var (difficulty, hard, insane) in new[] { (1, false, false), (2, true, false), (3, true, true) })
        {
            GlobalPrefs.Instance.GlobalDifficult = difficulty;
            LevelDifficultUI ui = null;
            StartScene(21, () =>
            {
                ui = new GameObject("Difficulty").AddComponent<LevelDifficultUI>();
                ui.enemyHard = new GameObject("Hard saws");
                ui.enemyInsane = new GameObject("Insane saws");
                // The insane group starts inactive and the hard group active, so the test sees
                // both being turned on and being turned off.
                ui.enemyInsane.SetActive(false);
            });
            Assert.Equal((hard, insane), (ui.enemyHard.activeSelf, ui.enemyInsane.activeSelf));
        }
        NoScriptErrors();
    }
}
