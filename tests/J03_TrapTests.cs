using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J4: the rules the traps rest on.
public class J03TrapTests : J03Sector
{
    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static AudioSource Sound(GameObject go)
    {
        var source = go.AddComponent<AudioSource>();
        go.AddComponent<SoundPlayerSimple>();
        return source;
    }

    static Func<bool> Hidden()
    {
        var trap = Trap<HiddenEnemy>(3);
        var enemy = Obj("Spike", 3, -2);
        var box = enemy.AddComponent<BoxCollider2D>();
        var mesh = Obj("Mesh", 3, -2, enemy.transform);
        var renderer = mesh.AddComponent<MeshRenderer>();
        mesh.AddComponent<HiddenEnemieMove>();
        trap.GetComponent<HiddenEnemy>().enemies = new[] { enemy };
        return () => renderer.enabled && box.isTrigger;
    }

    /// <summary>Each IEnemy on the "Enemies" layer at x 3: its death number, the position it reports and what
    /// its StartDeathAction shows once the player touches it.</summary>
    static readonly (int death, Vector3 at, Func<Func<bool>> make)[] traps =
    {
        (10, new Vector3(3, 0.5f), () => { var t = Trap<AcidEnemy>(3); var p = t.GetComponent<AcidEnemy>().particleSystem = t.AddComponent<ParticleSystem>(); return () => p.isPlaying; }),
        (14, new Vector3(3, 0), () =>
        {
            var t = Trap<CrusherEnemy>(3, 1);
            t.transform.SetParent(Obj("Crusher", 3, 0).transform);
            var crusher = t.GetComponent<CrusherEnemy>();
            crusher.topTube = Obj("Top").transform;
            crusher.bottomTube = Obj("Bottom").transform;
            Transform rotated = null;
            CrusherEnemy.onTopRotator += tube => rotated = tube;
            return () => rotated == crusher.topTube;
        }),
        (8, new Vector3(3, 0.5f), () =>
        {
            var t = Trap<FanEnemy>(3);
            t.AddComponent<MeshRenderer>();
            var fan = t.GetComponent<FanEnemy>();
            fan.fanObject = Obj("Fan");
            fan.destroyedFanGO = Obj("Broken fan");
            return () => !fan.fanObject.activeSelf && fan.destroyedFanGO.activeSelf;
        }),
        (11, new Vector3(3, 0.5f), () => { Trap<FlameEnemy>(3); return () => true; }),
        (5, new Vector3(3, 0.5f), () => { Trap<GilotinaEnemy>(3); return () => true; }),
        (5, new Vector3(3.5f, 2), () =>
        {
            var g = Trap<GilotinaSideEnemy>(3).GetComponent<GilotinaSideEnemy>();
            g.gilotinaCollider = Obj("Blade");
            g.gilotinaJoint = Obj("Joint", 3.5f, 2).transform;
            return () => g.gilotinaCollider.activeSelf;
        }),
        (0, default, () =>
        {
            var t = Trap<GunEnemyTrigger>(3);
            var g = t.GetComponent<GunEnemyTrigger>();
            var sound = Sound(t);
            g.deathCollider = Obj("Shots", 100).AddComponent<BoxCollider2D>();
            g.leftGun = Obj("Left").transform;
            g.righttGun = Obj("Right").transform;
            return () => g.deathCollider.enabled && sound.isPlaying;
        }),
        (0, default, () =>
        {
            var h = Trap<HammerEnemy>(3).GetComponent<HammerEnemy>();
            h.hammer = Obj("Hammer", 3, 5).transform;
            h.deathTrigger = Obj("Hammer death", 100).AddComponent<BoxCollider2D>();
            return () => h.deathTrigger.isTrigger && h.hammer.position.y < 5;
        }),
        (6, new Vector3(3, 2), () =>
        {
            var t = Trap<HammerEnamyDeath>(3);
            t.transform.SetParent(Obj("Hammer", 3, 2).transform);
            var sound = Sound(t);
            return () => sound.isPlaying;
        }),
        (0, default, Hidden),
        (3, new Vector3(3, 0.5f), () => { Trap<LaserEnemie>(3).GetComponent<LaserEnemie>().laserParticles = new Transform[0]; return () => true; }),
        (4, new Vector3(3, 0.5f), () => { Trap<LavaEnemie>(3); return () => true; }),
        (9, new Vector3(3, 0.5f), () => { var t = Trap<SawEnemy>(3); var a = t.GetComponent<SawEnemy>().audioSource = t.AddComponent<AudioSource>(); return () => a.pitch != 1; }),
        (12, new Vector3(3, 0.5f), () => { var sound = Sound(Trap<TrapDoorEnemy>(3)); return () => sound.isPlaying; }),
        (2, new Vector3(3, 0.5f), () =>
        {
            var t = Trap<TriangleEnemie>(3);
            var filter = t.AddComponent<MeshFilter>();
            var broken = t.AddComponent<BrokenEnemies>();
            broken.brokens = new[] { new Mesh(), new Mesh() };
            return () => filter.mesh == broken.brokens[0];
        }),
        (0, default, () =>
        {
            var t = Trap<WallEnemieTrigger>(3);
            var w = t.GetComponent<WallEnemieTrigger>();
            w.wall = Obj("Wall", 5, -3).transform;
            w.wallCollider = w.wall.gameObject.AddComponent<BoxCollider2D>();
            w.endPos = 3;
            var sound = Sound(t);
            return () => w.wallCollider.enabled && sound.isPlaying && w.wall.position.y > -3;
        }),
        (5, new Vector3(3, 0.5f), () => { Trap<WatherEnenmie>(3); return () => true; }),
        (0, default, () =>
        {
            var spike = Obj("Spike", 100);
            var box = spike.AddComponent<BoxCollider2D>();
            var renderer = spike.AddComponent<MeshRenderer>();
            Trap<DestroyEnemies>(3).GetComponent<DestroyEnemies>().enemies = new[] { spike };
            return () => !box.enabled && !renderer.enabled;
        }),
    };

    [Fact]
    public void EachTrapKillsWithItsOwnNumberAndPositionAndStartsItsAction_NumberZeroKillsNobody()
    {
        foreach (var (death, at, make) in traps)
        {
            log.Clear();
            enemyPositions.Clear();
            Func<bool> acted = null;
            Sector(() => acted = make(), -12, 20, 0, 20, 40, 0);
            Assert.True(UnityHost.RunUntil(() => log.Count > 0, 1));
            UnityHost.Run(0.1f);
            Assert.Equal(new[] { "death " + death }, log);
            Assert.True(acted(), "the action of the trap with death number " + death);
            Assert.Equal(death != 0, PlayerInfo.death);
            Assert.Equal(death == 0, player.GetComponent<Collider2D>().enabled);
            if (death == 0) Assert.Empty(enemyPositions);
            else Assert.All(enemyPositions, p => Assert.Equal(at, p));
            Assert.Equal(death != 0, enemyPositions.Count > 0);
        }
        NoScriptErrors();
    }

    [Fact]
    public void RunningIntoABlockOrTheSideOfAPlatformAcrossAGapKills()
    {
        Sector(null, -12, 20, 0, 20, 40, 1);
        Assert.True(UnityHost.RunUntil(() => log.Count > 0, 3));
        Assert.InRange(X, 19, 20);
        Assert.Equal(new[] { "death 7" }, log);
        Assert.Equal(new[] { new Vector3(19.8f, 1) }, enemyPositions);

        log.Clear();
        enemyPositions.Clear();
        Sector(null, -12, 20, 0, 23, 40, 0);
        Assert.True(UnityHost.RunUntil(() => log.Count > 0, 3));
        Assert.Equal(new[] { "death 7" }, log);
        Assert.Equal(new[] { new Vector3(22.8f, 0) }, enemyPositions);
        Assert.True(Y < 0);
        NoScriptErrors();
    }

    [Fact]
    public void TheExtraTrapsAreOnOnHardAndInsaneOnly()
    {
        foreach (var (difficulty, hard, insane) in new[] { (1, false, false), (2, true, false), (3, true, true) })
        {
            GlobalPrefs.Instance.GlobalDifficult = difficulty;
            LevelDifficultUI ui = null;
            StartScene(21, () =>
            {
                ui = new GameObject("Difficulty").AddComponent<LevelDifficultUI>();
                ui.enemyHard = new GameObject("Hard saws");
                ui.enemyInsane = new GameObject("Insane saws");
                ui.enemyInsane.SetActive(false);
            });
            Assert.Equal((hard, insane), (ui.enemyHard.activeSelf, ui.enemyInsane.activeSelf));
        }
        NoScriptErrors();
    }
}
