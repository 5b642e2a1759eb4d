/*
 * Builds the main menu's settings panel in code and checks that the audio and replay switches flip
 * the mixer value, text, icon and saved prefs, and that resetting progress needs the reset button
 * held for a full second. Settings has to run inside the scene start so the fields point at the
 * current panel, and Volume reads the mixer the audio component was given.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J18 Settings.
public class J18_SettingsTests : GameTest
{
    readonly Sprite on = MenuScenes.Art(), off = MenuScenes.Art();
    readonly AudioMixer mixer = new AudioMixer();
    AudioMasterMenu audio;
    UIEveryplay replays;
    StopResetingGame reset;

    // The main menu's settings panel: audio and replay switches and the reset button.
    void Settings()
    {
        var panel = MenuScenes.Go("Settings");
        audio = panel.AddComponent<AudioMasterMenu>();
        (audio.mixer, audio.audioOn, audio.audioOff, audio.audioImage, audio.audioText) = (mixer, on, off, MenuScenes.Img("AudioIcon", panel), MenuScenes.Txt("AudioText", panel));
        replays = panel.AddComponent<UIEveryplay>();
        (replays.switchaAbleImage, replays.switchableText) = (MenuScenes.Img("RecIcon", panel), MenuScenes.Txt("RecText", panel));
        var button = MenuScenes.Go("ResetButton", panel);
        reset = button.AddComponent<StopResetingGame>();
        (reset.restTextObject, reset.restTextObject2) = (MenuScenes.Go("Hold to reset", button), MenuScenes.Go("Reset done", button));
    }

    /// <summary>
    /// Reads the exposed masterVolume parameter and gives NaN when the mixer has no such value,
    /// which fails every equality check.
    /// </summary>
    float Volume => mixer.GetFloat("masterVolume", out float v) ? v : float.NaN;

    [Fact]
    public void AudioAndReplaySwitches()
    {
        StartScene(2, Settings);
        UnityHost.Step();
        // Defaults: audio on at 0 dB, replays off with the record icon dimmed to alpha 0.33.
        Assert.Equal(0f, Volume);
        Assert.Equal(("Audio On", on), (audio.audioText.text, audio.audioImage.sprite));
        Assert.Equal("Record replays Off", replays.switchableText.text);
        Assert.Equal(0.33f, replays.switchaAbleImage.color.a);

        // One press mutes the mixer to -80 and shows the off sprite; one press of the replay
        // switch turns recording on and lights the icon fully.
        audio.SetVolume();
        Assert.Equal(-80f, Volume);
        Assert.Equal(("Audio Off", off), (audio.audioText.text, audio.audioImage.sprite));
        replays.SetButton();
        Assert.Equal(("Record replays On", 1f), (replays.switchableText.text, replays.switchaAbleImage.color.a));
        // After a relaunch both switches are read back from GlobalPrefs, and the new panel starts
        // muted.
        Relaunch();
        Assert.False(GlobalPrefs.Instance.AudioMaster);
        Assert.True(GlobalPrefs.Instance.RecOn);

        StartScene(2, Settings);
        UnityHost.Step();
        Assert.Equal(-80f, Volume);
        // Turning replays off also stops a recording that is already running.
        Everyplay.StartRecording();
        replays.SetButton();
        Assert.False(Everyplay.IsRecording() || GlobalPrefs.Instance.RecOn);
        audio.SetVolume();
        Assert.Equal(0f, Volume);
        Assert.True(GlobalPrefs.Instance.AudioMaster);
        NoScriptErrors();
    }

    [Fact]
    public void ResetNeedsAOneSecondHold()
    {
        // Winning at build 21 leaves build 22 as the first locked level, the progress the reset
        // should wipe.
        MenuScenes.Win(21, 1, 3);
        Relaunch();
        StartScene(2, Settings);
        // Releasing after 0.9 s, by pointer up or by leaving the button, cancels the hold:
        // progress stays at 22 and the hold hint is still shown 0.5 s later.
        foreach (var release in new System.Action<PointerEventData>[] { reset.OnPointerUp, reset.OnPointerExit })
        {
            reset.OnPointerDown(new PointerEventData());
            UnityHost.Run(0.9f);
            release(new PointerEventData());
            UnityHost.Run(0.5f);
            Assert.Equal(22, LockedLevels.Instance.LockedLevelBuildIndex);
            Assert.True(reset.restTextObject.activeSelf);
        }

        reset.OnPointerDown(new PointerEventData());
        // Held for just over a second, the reset happens and the done text replaces the hint.
        UnityHost.Run(1.05f);
        Assert.True(!reset.restTextObject.activeSelf && reset.restTextObject2.activeSelf);
        // The cleared progress is checked after leaving the panel and relaunching, so it must have
        // been saved.
        StartScene(3, () => { }); // leaving the settings
        Relaunch();
        Assert.Equal(21, LockedLevels.Instance.LockedLevelBuildIndex);
        Assert.Equal(0, new LevelPrefs(21, 1).Stars);
        GlobalPrefs prefs = GlobalPrefs.Instance;
        Assert.Equal((0, 0, 0f, true), (prefs.Attempt, prefs.LevelCompleted, prefs.GameTime, prefs.PlayTutorial));
        NoScriptErrors();
    }
}
