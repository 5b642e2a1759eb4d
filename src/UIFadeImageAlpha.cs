/*
 * Implements IAnimatedUI by fading the alpha of either a Text (when fadeText is set) or an Image
 * through a shared UIColor after delay seconds. It can also disable a button for the fade's
 * duration and play a menu sound. Awake finds the UIColor among the parent's children, and takes
 * the Image or Text from this object only when the image field is empty. When fadeIn is set, Init
 * makes the target fully transparent. PlayAnimation reruns Init before each play, so a replay also
 * starts from transparent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

internal sealed class UIFadeImageAlpha : MonoBehaviour, IAnimatedUI
{
    public bool fadeText;
    public float delay;
    public bool fadeIn;

    public Tweener.EaseType ease;

    public Image image;

    public UIColor uIColor;
    Text text;

    /// <summary>
    /// Stays 0 whether or not Awake sets it. Forward plays pass endValue then startValue to
    /// FadeImageAlapha; reverse plays pass them in the opposite order.
    /// </summary>
    float startValue;
    public int soundNumber;
    public float animationTime = 0.5f;
    public float endValue = 1f;

    bool reverse;

    [Header("Disable during animatin")]
    public Button disableButton;

    public float AnimationTime
    {
        get
        {
            return animationTime;
        }

        set
        {
            animationTime = value;
        }
    }

    void Awake()
    {
        if(uIColor == null)
            uIColor = transform.parent.GetComponentInChildren<UIColor>();

        // Text is fetched only on this branch, so fadeText needs the image field left unassigned.
        if(image == null)
        {
            if (fadeText)
                text = GetComponent<Text>();
            else
            {
                image = GetComponent<Image>();

                if (fadeIn)
                {
                    startValue = 0;
                }
            }
        }
    }

    void Start()
    {
        Init();
    }

    void Init()
    {
        if (fadeIn)
        {
            Color color = Color.white;

            if (fadeText)
            {
                color = text.color;
                color.a = 0f;
                text.color = color;
            }
            else
            {
                color = image.color;
                color.a = 0f;
                image.color = color;
            }
        }

    }

    public void PlayAnimation(bool reverse)
    {
        Init();
        this.reverse = reverse;
        Invoke("Animation", delay);
    }

    void Animation()
    {
        if(disableButton != null)
            DisableButtons(animationTime);

        if (fadeText)
        {
            uIColor.FadeTextAlapha(text, animationTime, ease, fadeIn);
        }
        else
        {
            if (reverse)
            {
                uIColor.FadeImageAlapha(image, animationTime, ease, fadeIn, startValue, endValue);
            }
            else
            {
                uIColor.FadeImageAlapha(image, animationTime, ease, fadeIn, endValue, startValue);
            }
        }
        // A soundNumber of 0 means no sound is played.
        if(soundNumber != 0)
            EventManager.OnPlayMenuSound(soundNumber);
    }

    void DisableButtons(float time)
    {
        StartCoroutine(DisableButtons_Coroutine(time));
    }

    /// <summary>
    /// Counts unscaled time, so the button comes back even while the game is paused. A time of zero
    /// or less re-enables it in the same frame.
    /// </summary>
    IEnumerator DisableButtons_Coroutine(float time)
    {
        disableButton.enabled = false;
        while (time > 0)
        {
            time -= Time.unscaledDeltaTime;
            yield return null;
        }
        disableButton.enabled = true;
    }
}
