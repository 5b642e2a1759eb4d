/*
 * Shows a how-to-play overlay at difficulty 1, one second after start, on the first attempt and on
 * every fifth attempt. Showing it freezes time and pauses the music and any Everyplay recording.
 * The overlay's button calls PlayAnimationReverse, which plays the animations back, waits their
 * length in unscaled time, then restores time and music and deactivates this object. Any pause
 * event also deactivates it.
 */
using UnityEngine;
using System.Collections;

internal sealed class HowToPlay : MonoBehaviour {

    public GameObject background_GO;
    public GameObject bannerHowToPlay_GO;
    public GameObject button;

    private IAnimatedUI background;
    private IAnimatedUI bannerHowToPlay;
    private MusicManager musicManager;

    void OnEnable() {
        EventManager.onPauseGame += DisableObject;
    }

    void OnDisable() {
        EventManager.onPauseGame -= DisableObject;
    }

    private void Awake() {
        background = background_GO.GetComponent<IAnimatedUI>();
        bannerHowToPlay = bannerHowToPlay_GO.GetComponent<IAnimatedUI>();
    }

    // Use this for initialization
    void Start() {
        if (GlobalPrefs.Instance.GlobalDifficult == 1) {
            StartCoroutine(Start_Coroutine());
        }
        else {
            EnableDisableGO(false);
        }
        // Assigned during Start, before the coroutine's one second wait ends, so musicManager is
        // set by the time PlayAanimation uses it.
        musicManager = GameObject.FindGameObjectWithTag("Music").GetComponent<MusicManager>();
    }

    private IEnumerator Start_Coroutine() {
        EnableDisableGO(false);

        yield return new WaitForSeconds(1);

        // Attempts 1, 5, 10, 15 and so on show the overlay; any other attempt keeps it hidden.
        if (AttemptCounter.Attempt == 1) {
            PlayAanimation();
        } else if (AttemptCounter.Attempt % 5 == 0) {
            PlayAanimation();
        }
        else if (background_GO.activeSelf) {
            EnableDisableGO(false);
        }
    }

    public void PlayAnimationReverse() {
        background_GO.SetActive(true);
        bannerHowToPlay_GO.SetActive(true);

        background.PlayAnimation(true);
        bannerHowToPlay.PlayAnimation(true);

        // Waits for the background's animation time only; the banner's duration is not taken into
        // account.
        StartCoroutine(RunGame_Coroutine(background.AnimationTime));
        if (Everyplay.IsPaused()) {
            Everyplay.ResumeRecording();
        }
    }

    public void PlayAanimation() {
        EnableDisableGO(true);

        Time.timeScale = 0;
        background.PlayAnimation(false);
        bannerHowToPlay.PlayAnimation(false);
        musicManager.OnPauseGame(true);

        if (Everyplay.IsRecording()) {
            Everyplay.PauseRecording();
        }
    }

    /// <summary>
    /// Implementetion korutine with Time.unscaledDeltaTime because Time.timeScale = 0
    /// </summary>
    private IEnumerator RunGame_Coroutine(float time) {
        // E.g. a 0.5 second animation resumes the game about 0.5 real seconds after the button
        // press.
        while (time > 0) {
            time -= Time.unscaledDeltaTime;
            yield return null;
        }

        Time.timeScale = 1;
        EnableDisableGO(false);
        musicManager.OnPauseGame(false);
        // Deactivating also unsubscribes from pause events through OnDisable.
        gameObject.SetActive(false);
    }

    private void DisableObject(bool pause) {
        // A pause event deactivates the object whether the game is pausing or resuming.
        gameObject.SetActive(false);
    }

    private void EnableDisableGO(bool enable) {
        background_GO.SetActive(enable);
        bannerHowToPlay_GO.SetActive(enable);
        button.SetActive(enable);
    }
}
