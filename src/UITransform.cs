/*
 * Tweens the position, scale or rotation of this object's RectTransform, or of one passed in, over
 * a time in seconds with Tweener easing and unscaled time. Each public method only starts a
 * coroutine. Every coroutine runs on this component, so disabling it stops all of them, including
 * tweens of other transforms, and leaves them part-way. Overlapping calls on the same property
 * each write it every frame until they end.
 */
using UnityEngine;
using System.Collections;

public class UITransform : MonoBehaviour {

    /// <summary>
    /// Cached in Awake; the overloads without a transform argument animate this object and need
    /// Awake to have run.
    /// </summary>
    private RectTransform rect;
    public float speed = 1f;

    private void OnDisable()
    {
        StopAllCoroutines();    
    }

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    public void Move(float time, Vector3 endPosition, Tweener.EaseType ease)
    {
        StartCoroutine(Move_Coroutine(time, endPosition, ease));
    }
    public void Move(RectTransform transform, float time, Vector3 endPosition, Tweener.EaseType ease)
    {
        StartCoroutine(Move_Coroutine(transform, time, endPosition, ease));    
    }

    public void Scale(float time, Vector3 endScale, Tweener.EaseType ease)
    {
        StartCoroutine(Scale_Coroutine(time, endScale, ease));
    }
    public void Scale(RectTransform transform, float time, Vector3 endScale, Tweener.EaseType ease)
    {
        StartCoroutine(Scale_Coroutine(transform, time, endScale, ease));
    }

    public void Rotate(float time, Vector3 endRotateValue, Tweener.EaseType ease)
    {
        StartCoroutine(Rotate_Coroutine(time, endRotateValue, ease));
    }

    /// <summary>
    /// The third argument is passed on as the end rotation, in Euler degrees.
    /// </summary>
    public void Rotate(RectTransform transform, float time, Vector3 endRotateValue, Tweener.EaseType ease)
    {
        StartCoroutine(Rotate_Coroutine(transform, time, endRotateValue, ease));
    }

    private IEnumerator Move_Coroutine(float time, Vector3 endPosition, Tweener.EaseType ease)
    {
        float lerpTime = 0f;
        // The start is read when the tween begins, so a move started part-way continues from the
        // current position.
        Vector3 startPos = rect.localPosition;

        while (lerpTime < time)
        {
            lerpTime += Time.unscaledDeltaTime;

            float percentage = lerpTime / time;
            percentage = Tweener.Interpolation(percentage, ease);
            // LerpUnclamped lets an easing that returns values outside 0..1 overshoot the target
            // or swing behind the start. Example: start 0, end 100 and an eased 1.1 give 110 for
            // that frame.
            rect.localPosition = Vector3.LerpUnclamped(startPos, endPosition, percentage);
            yield return null;
        }

        // Snaps to the exact end, because the last frame's percentage usually passes 1 and time 0
        // skips the loop.
        rect.localPosition = endPosition;
    }
    /// <summary>
    /// Same as above but on a caller-given transform, which must stay alive for the whole tween.
    /// </summary>
    private IEnumerator Move_Coroutine(RectTransform transform, float time, Vector3 endPosition, Tweener.EaseType ease)
    {
        float lerpTime = 0f;
        Vector3 startPos = transform.localPosition;

        while (lerpTime < time)
        {
            lerpTime += Time.unscaledDeltaTime;

            float percentage = lerpTime / time;
            percentage = Tweener.Interpolation(percentage, ease);
            transform.localPosition = Vector3.LerpUnclamped(startPos, endPosition, percentage);
            yield return null;
        }

        transform.localPosition = endPosition;
    }

    /// <summary>
    /// Scaling uses the same timing, overshoot and final snap as the moves.
    /// </summary>
    private IEnumerator Scale_Coroutine(float time, Vector3 endScale, Tweener.EaseType ease)
    {
        float lerpTime = 0f;
        Vector3 startScale = rect.localScale;

        while (lerpTime < time)
        {
            lerpTime += Time.unscaledDeltaTime;

            float percentage = lerpTime / time;
            percentage = Tweener.Interpolation(percentage, ease);
            rect.localScale = Vector3.LerpUnclamped(startScale, endScale, percentage);
            yield return null;
        }

        rect.localScale = endScale;
    }
    private IEnumerator Scale_Coroutine(RectTransform transform, float time, Vector3 endScale, Tweener.EaseType ease)
    {
        float lerpTime = 0f;
        Vector3 startScale = transform.localScale;

        while (lerpTime < time)
        {
            lerpTime += Time.unscaledDeltaTime;

            float percentage = lerpTime / time;
            percentage = Tweener.Interpolation(percentage, ease);
            transform.localScale = Vector3.LerpUnclamped(startScale, endScale, percentage);
            yield return null;
        }

        transform.localScale = endScale;
    }

    /// <summary>
    /// Unlike move and scale, this sets the world rotation rather than localRotation, so the end
    /// angles are absolute and ignore any parent rotation.
    /// </summary>
    private IEnumerator Rotate_Coroutine(float time, Vector3 endRotation, Tweener.EaseType ease)
    {
        float lerpTime = 0f;
        Quaternion endRotQuaternion = Quaternion.Euler(endRotation);

        Quaternion startRotation = rect.rotation;

        while (lerpTime < time)
        {
            lerpTime += Time.unscaledDeltaTime;

            float percentage = lerpTime / time;
            percentage = Tweener.Interpolation(percentage, ease);
            // Quaternion.LerpUnclamped blends the orientations and normalises the result; an
            // overshooting easing turns past the end angle.
            rect.rotation = Quaternion.LerpUnclamped(startRotation, endRotQuaternion, percentage);
            yield return null;
        }
        rect.rotation = endRotQuaternion;
    }
    private IEnumerator Rotate_Coroutine(RectTransform transform, float time, Vector3 endRotation, Tweener.EaseType ease)
    {
        float lerpTime = 0f;
        Quaternion endRotQuaternion = Quaternion.Euler(endRotation);

        Quaternion startRotation = transform.rotation;

        while (lerpTime < time)
        {
            lerpTime += Time.unscaledDeltaTime;

            float percentage = lerpTime / time;
            percentage = Tweener.Interpolation(percentage, ease);
            transform.rotation = Quaternion.LerpUnclamped(startRotation, endRotQuaternion, percentage);
            yield return null;
        }
        transform.rotation = endRotQuaternion;
    }
}
