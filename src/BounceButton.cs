/*
 * Squashes the button toward a scale of (1.1, 0.85, 0) on press and eases it back to one on
 * pointer exit, each over 0.3 seconds with Tweener's bounce-out curve. OnEnable resets the scale
 * and depends on Awake having cached the RectTransform first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public class BounceButton : MonoBehaviour, IPointerDownHandler, IPointerExitHandler {
    RectTransform rectTransform;
    Vector3 from = Vector3.one;
    Vector3 to = new Vector3(1.1f, 0.85f, 0);
    Tweener.EaseType ease = Tweener.EaseType.EaseOutBounce;
    float time = 0.3f;

    void OnEnable()
    {
        rectTransform.localScale = from;
    }
    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartCoroutine(ScaleButton(from, to, time, ease));
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        StartCoroutine(ScaleButton(to, from, time, ease));
    }

    /// <summary>
    /// The last frame can push t past 1. For example, 0.3 s at 0.07 s frames ends at t ≈ 1.17, and
    /// LerpUnclamped passes the eased value through unclipped.
    /// </summary>
    IEnumerator ScaleButton(Vector3 from, Vector3 to, float time, Tweener.EaseType easeType)
    {
        float lerpTime = 0;
        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;
            float t = lerpTime / time;
            float perc = Tweener.Interpolation(t, easeType);
            rectTransform.localScale = Vector3.LerpUnclamped(from, to, perc);
            yield return null;
        }
    }
}
