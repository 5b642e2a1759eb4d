/*
 * Checks the video adverts that follow a player death. StartSector builds scene 21 with a
 * LevelIsLoadedScript and the shared VideoAdsManager, then counts scene loads and pause-button
 * events through subscriptions. The tests move time with UnityHost, read the advert timer's
 * readiness and the sub-managers' states, and compare the Advertisement and UM_AdManager show
 * counters with values captured before each action.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Ready = AdvertTimer.ReadyToPlayAd;

/// <summary>J22 video adverts after a death through the ad stand-ins.</summary>
public class J22_VideoAdTests : GameTest
{
    /// <summary>
    /// Made once per launch by the scene builder. It is set to null after Relaunch so that the next
    /// StartSector builds a fresh one.
    /// </summary>
    VideoAdsManager ads;
    /// <summary>
    /// loads counts scene loads after StartSector. pausedStarts counts pause-button events, which
    /// the tests read as a level restarting paused.
    /// </summary>
    int loads, pausedStarts;

    /// <summary>Starts build 21 with the lasting advert object (made once) and what
    /// <paramref name="more"/> adds; counts loads and levels that start paused.</summary>
    void StartSector(System.Action more = null)
    {
        StartScene(21, () =>
        {
            more?.Invoke();
            new GameObject("LevelIsLoaded").AddComponent<LevelIsLoadedScript>();
            // Because of ??=, a later build in the same launch reuses the existing advert object
            // instead of adding another.
            ads ??= ShopAndAdvertScenes.Adverts();
        });
        // Subscribed after StartScene returns, so the initial build is not in loads; the tests
        // expect zero before any reload.
        UnityHost.SceneLoaded += index => loads++;
        EventManager.onPauseGameButton += () => pausedStarts++;
    }

    [Fact]
    public void ADeathOnceTheTimerAllowsPlaysAVideoThenTheSectorReloadsPausedAndTheTimerRestarts()
    {
        StartSector(() => ExampleGame.BuildSector());
        int shown = Advertisement.Shown;
        // 29 s is just short of the 30.6 s first-run threshold, so deaths in that span reload the
        // sector without an advert.
        UnityHost.Run(29);
        Assert.True(loads >= 3); // deaths reloaded the sector without an advert
        Assert.Equal((shown, 0), (Advertisement.Shown, pausedStarts));

        // Within ten more seconds the timer becomes ready, and the next death must show a Unity
        // Ads video.
        Assert.True(UnityHost.RunUntil(() => Advertisement.Shown > shown, 10));
        Assert.Equal(Ready.NotReady, ads.advertTimer.readyToPlayAd);
        Assert.Equal((21, 1), (UnityHost.ActiveSceneIndex, pausedStarts)); // reloaded in the same frame
        NoScriptErrors();
    }

    [Fact]
    public void AdvertTimerCountsRealTime30_6SOnAFirstRun60SAfterItAnd90SAfterAReset()
    {
        // Runs to 0.2 s before the expected threshold and requires NotReady, then runs 0.4 s more
        // and requires Ready. For 30.6, for example, it reads at 30.4 s and at 30.8 s.
        void Check(float seconds)
        {
            UnityHost.Run(seconds - 0.2f);
            Assert.Equal(Ready.NotReady, ads.advertTimer.readyToPlayAd);
            UnityHost.Run(0.4f);
            Assert.Equal(Ready.Ready, ads.advertTimer.readyToPlayAd);
        }
        StartSector();
        // A time scale of zero stops game time, so a timer that still fires is counting real time.
        Time.timeScale = 0;
        Check(30.6f);
        // After a reset the next threshold is 90 s, checked from this point.
        EventManager.OnResetAdvertTimer();
        Check(90);

        // Saving PlayTutorial as false before the relaunch makes the next launch a later run,
        // whose threshold is 60 s.
        GlobalPrefs.Instance.PlayTutorial = false;
        GlobalPrefs.Instance.Save();
        Relaunch();
        // Clears the reference so the builder's ??= makes a new advert object in the new launch.
        ads = null;
        StartSector();
        Check(60);
        NoScriptErrors();
    }

    [Fact]
    public void VideoAdsWaitForTheTimerSkipAnUnlockedGameAndPreferUnityAdsToTheInterstitial()
    {
        StartSector();
        int unity = Advertisement.Shown, interstitials = UM_AdManager.InterstitialsShown;
        // Three seconds let the AdMob interstitial load. The first fire request comes before the
        // timer is ready and the second after all levels are unlocked; neither may show anything
        // or reload.
        UnityHost.Run(3);
        Assert.True(ads.adMobInterstitialManager.IsReady);
        EventManager.OnFireVideoAd(true);
        UnityHost.Run(28);
        LockedLevels.Instance.UnlockAllLevels();
        EventManager.OnFireVideoAd(true);
        UnityHost.Step();
        Assert.Equal((unity, interstitials, 0), (Advertisement.Shown, UM_AdManager.InterstitialsShown, loads));

        // Relocking bought levels allows ads again. With the Unity Ads object inactive, the
        // interstitial is chosen and shown within the fire call itself.
        LockedLevels.Instance.LockBoughtLevels();
        ads.unityAdsManager.gameObject.SetActive(false); // counts as not ready
        EventManager.OnFireVideoAd(true);
        Assert.Equal((unity, interstitials + 1), (Advertisement.Shown, UM_AdManager.InterstitialsShown));
        Assert.True(ads.adMobInterstitialManager.IsReady); // the next one is loaded
        Assert.Equal(Ready.NotReady, ads.advertTimer.readyToPlayAd);
        // The reload after the interstitial happens on the next step and starts paused.
        UnityHost.Step();
        Assert.Equal((1, 1), (loads, pausedStarts));

        ads.unityAdsManager.gameObject.SetActive(true);
        // 90.1 s covers the 90 s threshold that follows the interstitial's reset. With Unity Ads
        // active again, it is preferred over the ready interstitial.
        UnityHost.Run(90.1f);
        EventManager.OnFireVideoAd(true);
        UnityHost.Step();
        Assert.Equal((unity + 1, interstitials + 1, 2, 2), (Advertisement.Shown, UM_AdManager.InterstitialsShown, loads, pausedStarts));
        NoScriptErrors();
    }

    [Fact]
    public void AdColonyVideoPausesThenReloadsPausedAndAVideoNotShownOrSkippedResumesInPlace()
    {
        var pauses = new List<bool>();
        int resets = 0;
        StartSector();
        EventManager.onPauseGame += pauses.Add;
        EventManager.onResetAdvertTimer += () => resets++;
        // 1.1 s of frames lets the AdColony manager report ready.
        UnityHost.Run(1.1f);
        Assert.True(ads.adColonyManager.IsReady());

        // Playing pauses the game and resets the advert timer at once; the paused reload follows
        // on the next step.
        ads.adColonyManager.PlayVideAd();
        Assert.Equal(new[] { true }, pauses);
        Assert.Equal(1, resets);
        UnityHost.Step();
        Assert.Equal((1, 1), (loads, pausedStarts));

        // A video that did not play unpauses and resets the timer again but does not reload.
        AdColony.OnVideoFinished(false); // the SDK reports a video that did not play
        UnityHost.Step();
        Assert.Equal(new[] { true, false }, pauses);
        Assert.Equal((2, 1), (resets, loads));

        // A skipped Unity Ads video takes the same path: unpause, reset, no reload.
        Advertisement.Result = ShowResult.Skipped;
        ads.unityAdsManager.PlayVideAd();
        UnityHost.Step();
        Assert.Equal(new[] { true, false, false }, pauses);
        Assert.Equal((3, 1), (resets, loads));
        NoScriptErrors();
    }
}
