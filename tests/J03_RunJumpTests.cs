/*
 * Two tests check the run and the big jump. The first sets the difficulty in GlobalPrefs, starts a
 * build and reads PlayerSpeed.Speed. The second builds a sector with a big-jump box, a rotating
 * body and a PlayerAnim rig, and hooks the jump and landing events on EventManager. It then runs
 * the host and checks the event log, the peak height, where the player lands, how far the body
 * turns, the leg angle at takeoff and the squash at landing.
 */
using UnityEngine;
using Xunit;

// J3: the speed per sector and difficulty, and the big jump with the player's animations.
public class J03_RunJumpTests : SectorTest
{
    /// <summary>
    /// Folds any Euler angle into its distance from zero, from 0 to 180, so values near 360 count
    /// as small. For 350: (350 + 540) % 360 = 170, 170 - 180 = -10, and the absolute value gives
    /// 10.
    /// </summary>
    static float Angle(float degrees) => System.Math.Abs(((degrees % 360) + 540) % 360 - 180);

    [Fact]
    public void SpeedGrowsWithTheSectorAndTheDifficultyUpToItsMaximum()
    {
        // Each tuple holds a build index, a difficulty and the speed expected to four decimal
        // places.
        foreach (var (build, difficulty, speed) in new[] { (8, 2, 12.4f), (20, 1, 13f) })
        {
            GlobalPrefs.Instance.GlobalDifficult = difficulty;
            PlayerSpeed playerSpeed = null;
            // The component is added inside the scene-building callback, so it exists when the
            // scene starts and the lambda keeps a reference for the assertion.
            StartScene(build, () => playerSpeed = new GameObject("Player").AddComponent<PlayerSpeed>());
            Assert.Equal(speed, playerSpeed.Speed, 4);
        }
    }

    [Fact]
    public void ABigJumpTriggerGivesTheHigherJumpWithItsRotationAndTheRunningAnimationsFollowTheEvents()
    {
        Transform body = null, leg = null, squash = null;
        Sector(() =>
        {
            Box("Big jump", 10, 0.5f, 1, 1, false).AddComponent<BigJumpPlatform>();
            body = new GameObject("Body").transform;
            body.gameObject.AddComponent<BigJumpRotation>();
            var playerAnim = Make<PlayerAnim>("Anim", player);
            Transform Part(string name) => Child(name, playerAnim).transform;
            leg = playerAnim.frontLegRight = Part("Front leg");
            playerAnim.backLegRight = Part("Back leg");
            playerAnim.backLegLeft = Part("Left leg");
            playerAnim.tailTransform = Part("Tail");
            playerAnim.fallingTrasform = Part("Falling");
            squash = Part("Squash");
            squash.gameObject.AddComponent<PlayerAnimFalling>();
        }, -12, 30, 0, 30, 60, 0);
        float legAtJump = 0, top = 0, turn = 0, squashAtLanding = 1;
        // Records the raw leg angle at the moment of the jump event; the repeated flag is ignored.
        EventManager.onPlayerJump += repeated => legAtJump = leg.localEulerAngles.z;
        EventManager.onPlayerLanding += () => squashAtLanding = squash.localScale.y;

        UnityHost.Run(0.5f);
        // After half a second of running, the front leg must be slightly off zero, between 0.01
        // and 1 degree either way.
        Assert.InRange(Angle(leg.localEulerAngles.z), 0.01f, 1);
        // Each poll tracks the highest Y and the largest body tilt. RunUntil returns false if no
        // landing is logged within 3 seconds.
        Assert.True(UnityHost.RunUntil(() =>
        {
            top = Mathf.Max(top, Y);
            turn = Mathf.Max(turn, Angle(body.eulerAngles.z));
            return Count("landing") > 0;
        }, 3));
        Assert.Equal(new[] { "big jump", "jump", "landing" }, log);
        Assert.InRange(top, 5.3f, 5.5f); // a plain jump peaks at 3
        Assert.Equal(0.5f, Y, 3);
        Assert.InRange(X, 18.5f, 20);
        Assert.True(turn > 90);
        // This is the raw Euler z, so 300 here is the same pose as -60 degrees.
        Assert.Equal(300, legAtJump, 1);
        Assert.True(squashAtLanding < 0.6f);
        NoScriptErrors();
    }
}
