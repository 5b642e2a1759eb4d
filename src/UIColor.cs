/*
 * Starts coroutines that fade the alpha of an Image or Text, or move an Image's whole colour, over
 * a time in seconds. The overloads only fill in defaults before starting the same coroutine. Every
 * step uses unscaled time, so the tweens keep running while timeScale is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIColor : MonoBehaviour
{
    /// <summary>
    /// fadeIn true goes from startValue to endValue and false goes the other way. The shorter
    /// overloads pass fadeIn false, end 1 and start 0, so by default alpha falls from 1 to 0.
    /// </summary>
    public void FadeImageAlapha (Image image, float time, Tweener.EaseType ease, bool fadeIn, float endValue, float startValue)
    {
        StartCoroutine(FadeImageAlapha_Coroutine(image, time, ease, fadeIn, endValue, startValue));
    }

    public void FadeImageAlapha(Image image, float time, Tweener.EaseType ease, bool fadeIn)
    {
        StartCoroutine(FadeImageAlapha_Coroutine(image, time, ease, fadeIn, 1f, 0f));
    }
    public void FadeImageAlapha(Image image, float time, Tweener.EaseType ease)
    {
        StartCoroutine(FadeImageAlapha_Coroutine(image, time, ease, false, 1f, 0f));
    }
    public void FadeImageAlapha(Image image, float time)
    {
        StartCoroutine(FadeImageAlapha_Coroutine(image, time, Tweener.EaseType.Linear, false, 1f, 0f));
    }
    
    public void FadeTextAlapha(Text text, float time, Tweener.EaseType ease, bool fadeIn)
    {
        StartCoroutine(FadeTextAlapha_Coroutine(text, time, ease, fadeIn));
    }
    public void FadeTextAlapha(Text text, float time, Tweener.EaseType ease)
    {
        StartCoroutine(FadeTextAlapha_Coroutine(text, time, ease, false));
    }
    public void FadeTextAlapha(Text text, float time)
    {
        StartCoroutine(FadeTextAlapha_Coroutine(text, time, Tweener.EaseType.Linear, false));
    }

    public void ChangeColor(Image image, float time, Color toColor)
    {
        StartCoroutine(ChangeColor_Coroutine(image, time, toColor));
    }

    public IEnumerator FadeImageAlapha_Coroutine (Image image, float time, Tweener.EaseType ease, bool fadeIn, float endValue, float startValue)
    {
        float lerpTime = 0f;
        Color color = image.color;

        // Example: time 0.5 and a 0.1 s frame give percentage 0.2 before easing. With time 0 the
        // loop never runs and alpha stays unchanged; no end value is forced afterwards.
        while (lerpTime < time)
        {
            lerpTime += Time.unscaledDeltaTime;
            float percentage = Mathf.Clamp01(lerpTime / time);
            percentage = Tweener.Interpolation(percentage, ease);
            
            // Mathf.Lerp clamps its factor to 0..1, so an easing that overshoots cannot push alpha
            // past either bound.
            color.a = fadeIn ? Mathf.Lerp(startValue, endValue, percentage) : Mathf.Lerp(endValue, startValue, percentage);
			image.color = color;
			yield return null;
		}
    }

    public IEnumerator FadeTextAlapha_Coroutine(Text text, float time, Tweener.EaseType ease, bool fadeIn)
    {
        float lerpTime = 0f;
        Color color = text.color;

        while (lerpTime < time)
        {
            lerpTime += Time.unscaledDeltaTime;
            float percentage = Mathf.Clamp01(lerpTime / time);
            percentage = Tweener.Interpolation(percentage, ease);

            // Text fades always run between 0 and 1, with no custom bounds.
            color.a = fadeIn ? Mathf.Lerp(0f, 1f, percentage) : Mathf.Lerp(1f, 0f, percentage);

            text.color = color;

            yield return null;

        }
    }

    IEnumerator ChangeColor_Coroutine(Image image, float time, Color toColor)
    {
        float lerpTime = 0f;
        Color fromColor = image.color;

        while (lerpTime < time)
        {
            lerpTime += Time.unscaledDeltaTime;
            float perc = lerpTime / time;
            image.color = Color.Lerp(fromColor, toColor, perc);
            yield return null;
        }
        // Forces the exact target after the loop, and applies it at once when time is 0.
        image.color = toColor;
    }
}
