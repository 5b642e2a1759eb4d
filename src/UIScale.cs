/*
 * Scale entrance animation implementing IAnimatedUI. Without useEndScale, Awake stores the
 * authored scale as the target and shrinks or grows the element to the uniform scale value. With
 * useEndScale, the authored scale is kept as the start and scale becomes the target. PlayAnimation
 * waits delay in a coroutine and then tweens through UITransform.Scale.
 */
using System.Collections;
using UnityEngine;

public class UIScale : MonoBehaviour, IAnimatedUI {
    public float delay;
    public float scale;
    public bool useEndScale;
    [Tooltip("Rect Transform = this Rect Transform if field is empty")]
    public RectTransform rect;
    [Tooltip("Rect Transform = parent Rect Transform if field is empty")]
    public RectTransform rectMain;
    public UITransform uITransform;

    public float animationTime = 0.5f;
    public Tweener.EaseType ease = Tweener.EaseType.EaseOutBounce;

    private Vector3 endScale;

    public float AnimationTime {
        get { return animationTime; }
        set { animationTime = value; }
    }

    private void Awake() {
        if (rect == null) {
            rect = GetComponent<RectTransform>();
        }
        if (rectMain == null) {
            rectMain = transform.parent.GetComponent<RectTransform>();
        }
        if (uITransform == null) {
            uITransform = transform.parent.GetComponentInChildren<UITransform>();
            if (uITransform == null) {
                Transform parent = transform.parent.GetComponent<Transform>();
                uITransform = parent.transform.parent.GetComponentInChildren<UITransform>();
            }
        }
        if (!useEndScale) {
            endScale = rect.localScale;
            rect.localScale = new Vector3(scale, scale, scale);
        }

        // Scaled here in Awake, e.g. speed 2 turns delay 0.25 into 0.5.
        delay *= uITransform.speed;
        animationTime *= uITransform.speed;
    }

    /// <summary>
    /// reverse is ignored, and each call starts a new coroutine.
    /// </summary>
    public void PlayAnimation(bool reverse) {
        StartCoroutine(Animation_Coroutine());
    }

    private void Animation() {
        uITransform.Scale(rect, animationTime, endScale, ease);
    }

    private IEnumerator Animation_Coroutine() {
        float time = 0;
        // Counts scaled deltaTime, so the wait stalls while Time.timeScale is 0.
        while (time < delay) {
            time += Time.deltaTime;
            yield return null;
        }

        if (useEndScale) {
            endScale = new Vector3(scale, scale, scale);
        }

        Animation();
    }
}
