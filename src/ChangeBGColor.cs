/*
 * Fades a background Image toward one of five colors whenever the scroll-snap page changes,
 * choosing the color from the difficulty of the level on that page. Start first calls Init, which
 * copies the diff value of every ChooseLevel under contentLevels into difficultyState in hierarchy
 * order. It then subscribes OnPageChange to the static ScrollSnapRect.onPageChange event, which
 * OnDisable removes. Each page change plays sound 5 and starts a new fade coroutine from the
 * image's current color.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ChangeBGColor : MonoBehaviour
{
    public float fadeSpeed = .5f;
    public Image backgroundImage;

    public GameObject contentLevels;

    Color blueColor = new Color32(0,15,200,255);
    Color cyanColor = new Color32(0,221,221,255);
    Color greenColor = new Color32(167,231,0,255);
    Color orangeColor = new Color32(208,158,0,255);
    Color redColor = new Color32(231,0,0,255);

    /// <summary>
    /// The page number from ScrollSnapRect is used directly as an index here, so a page number at
    /// or beyond the count of ChooseLevel children throws.
    /// </summary>
    int[] difficultyState;

    UIPlayButtonSound playSound;

    void OnDisable()
    {
        ScrollSnapRect.onPageChange -= OnPageChange;
    }

    void Start()
    {
        // Init runs before the subscription, so the array exists before the first page event can
        // read it.
        Init();

        ScrollSnapRect.onPageChange += OnPageChange;
        playSound = GetComponent<UIPlayButtonSound>();
    }

    void OnPageChange(int number)
    {
        int state = difficultyState[number];
        if (playSound != null)
            playSound.PlaySound(5);
        // Difficulty 0 maps to cyan, 1 to green, 2 to orange and 3 to red, and any other value to
        // blue. For example, a page whose level has diff 2 fades to orange.
        switch(state)
        {
            case 0:
                FadeToCyanColor();
                break;
            case 1:
                FadeToGreenColor();
                break;
            case 2:
                FadeToOrangeColor();
                break;
            case 3:
                FadeToRedColor();
                break;
            default:
                FadeToBlueColor();
                break;
        }
    }

    void Init()
    {
        ChooseLevel[] chooseLevels = contentLevels.GetComponentsInChildren<ChooseLevel>();
        difficultyState = new int[chooseLevels.Length];

        for (int i = 0; i < chooseLevels.Length; i++)
        {
            difficultyState[i] = chooseLevels[i].diff;
        }
    }

    void FadeToBlueColor()
    {
        StartCoroutine(ChangeColor_Coroutine(fadeSpeed, blueColor));
    }

    void FadeToCyanColor()
    {
        StartCoroutine(ChangeColor_Coroutine(fadeSpeed, cyanColor));
    }

    void FadeToGreenColor()
    {
        StartCoroutine(ChangeColor_Coroutine(fadeSpeed, greenColor));
    }

    void FadeToOrangeColor()
    {
        StartCoroutine(ChangeColor_Coroutine(fadeSpeed, orangeColor));
    }

    void FadeToRedColor()
    {
        StartCoroutine(ChangeColor_Coroutine(fadeSpeed, redColor));
    }

    /// <summary>
    /// Interpolates by elapsed time divided by the duration. With time 0.5 and frames of 0.1 s,
    /// perc runs 0.2, 0.4 and so on up to 1. If time is zero or negative, the loop is skipped and
    /// the color jumps straight to the target.
    /// </summary>
    IEnumerator ChangeColor_Coroutine(float time , Color toColor)
    {
        float lerpTime = 0;
        Color fromColor = backgroundImage.color;
        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;
            float perc = lerpTime / time;
            backgroundImage.color = Color.Lerp(fromColor, toColor, perc);
            yield return null;
        }
        // Sets the exact target, since the last frame's perc can land past 1.
        backgroundImage.color = toColor;
    }
}
