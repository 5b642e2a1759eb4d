/*
 * Drives a full-screen image's alpha from game events. It fades in from black on Start, flashes
 * red on deaths with a nonzero number, and fades to black either shortly before a timed reload or
 * 3.5 seconds after the win animation starts. It also runs any fade requested through onFadeImage.
 * Every path enables the image and starts MoveToX, which eases the alpha with Tweener and hides
 * the image once a fade-out ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeOutImage : MonoBehaviour {
    public float time;
    public bool reverse;
    public Tweener.EaseType ease;
    public float fadeTime;
    public Image image;

    private void OnEnable() {
        EventManager.onPlayerDeath += OnPlayerDeath;
        EventManager.onStartWinAnim += OnAnim;
        EventManager.onReloadAfterSec += GetReloadTime;
        EventManager.onFadeImage += OnFadeImage;
    }

    private void OnDisable() {
        EventManager.onPlayerDeath -= OnPlayerDeath;
        EventManager.onStartWinAnim -= OnAnim;
        EventManager.onReloadAfterSec -= GetReloadTime;
        EventManager.onFadeImage -= OnFadeImage;
    }

    private void OnFadeImage(bool fadeIn, float time, Color color, float fromValue) {
        image.enabled = true;
        StartCoroutine(MoveToX(fadeIn, time, ease, color, fromValue));
    }

    private void GetReloadTime(float time) {
        // Starts the fade 0.2 seconds before the announced reload, e.g. a 2 second reload begins
        // fading at 1.8 s.
        fadeTime = time - 0.2f;
        Invoke("FadeToBlack", fadeTime);
    }

    private void OnPlayerDeath(int number) {
        // Death number 0 produces no red flash.
        if (number != 0) {
            FadeToRed();
        }
    }

    private void OnAnim() {
        Invoke("FadeToBlack", 3.5f);
    }

    private void Start() {
        FadeFromBlack();
    }

    /// <summary>
    /// The reverse parameter shadows the field: true raises alpha from 0 to from, false lowers it
    /// from from to 0, and only the false case disables the image afterwards.
    /// </summary>
    public IEnumerator MoveToX(bool reverse, float time, Tweener.EaseType ease, Color color, float from) {
        float lerpTime = 0;
        while (lerpTime < time) {
            lerpTime += Time.deltaTime;
            // perc can pass 1 on the last frame, e.g. time 1 with deltaTime 0.3 gives 0.3, 0.6,
            // 0.9, 1.2; Mathf.Lerp clamps its t to 0..1.
            float perc = lerpTime / time;
            perc = Tweener.Interpolation(perc, ease);

            if (reverse) {
                color.a = Mathf.Lerp(0.0f, from, perc);
            }
            else {
                color.a = Mathf.Lerp(from, 0.0f, perc);
            }

            image.color = color;
            yield return null;
        }
        image.color = color;

        if (!reverse) {
            image.enabled = false;
        }
    }

    private void FadeToRed() {
        image.enabled = true;
        reverse = true;
        // MoveToX receives false, so this fades red from 0.4 alpha down to 0 over half of time and
        // then hides the image; the field set above is not used here.
        StartCoroutine(MoveToX(false, time * 0.5f, ease, Color.red, 0.4f));
    }

    private void FadeToBlack() {
        image.enabled = true;
        reverse = true;

        StartCoroutine(MoveToX(reverse, time, ease, Color.black, 1.0f));
    }

    private void FadeFromBlack() {
        image.enabled = true;
        reverse = false;
        StartCoroutine(MoveToX(reverse, time, ease, Color.black, 1.0f));
    }
}
