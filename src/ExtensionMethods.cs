/*
 * Chainable Transform helpers that set one or all axes of world or local position, set rotation
 * from Euler angles, replace a colour's alpha, and advance an eased tween by one frame. Each Lerp
 * method is called once per frame by a caller that owns the elapsed-time float. Passing it by ref
 * lets the method add Time.deltaTime itself, divide by the duration, ease the fraction through
 * Tweener.Interpolation and write the unclamped blend. None of them stop at the end, so the caller
 * must compare lerpTime with time, stop calling and write the final value itself.
 */
using UnityEngine;

public static class ExtensionMethods
{
    /// <summary>
    /// Advances the caller's timer and sets only local x. Example: lerpTime 0.25, time 1 and a 0.05
    /// s frame give t = 0.3 before easing; going from 2 to 6 with an ease that returns t unchanged,
    /// x becomes 3.2. LerpUnclamped lets eases that leave 0..1 go past from or to, and t keeps
    /// growing past 1 once lerpTime exceeds time. time must be above zero, because zero gives an
    /// infinite or NaN fraction.
    /// </summary>
    public static Transform LerpLocalPositionX(this Transform transform, ref float lerpTime, float time, float from, float to, Tweener.EaseType ease)
    {
        lerpTime += Time.deltaTime;
        float t = lerpTime / time;

        // The whole vector is read and written back because position is a struct copy and one
        // component can't be assigned in place, so the other two axes keep their values.
        Vector3 tempPosition = transform.localPosition;
        t = Tweener.Interpolation(t, ease);

        tempPosition.x = Mathf.LerpUnclamped(from, to, t);
        transform.localPosition = tempPosition;

        return transform;
    }

    /// <summary>
    /// Same steps as LerpLocalPositionX, applied to local y.
    /// </summary>
    public static Transform LerpLocalPositionY(this Transform transform, ref float lerpTime, float time, float from, float to, Tweener.EaseType ease)
    {
        lerpTime += Time.deltaTime;
        float t = lerpTime / time;

        Vector3 tempPosition = transform.localPosition;
        t = Tweener.Interpolation(t, ease);

        tempPosition.y = Mathf.LerpUnclamped(from, to, t);
        transform.localPosition = tempPosition;

        return transform;
    }
    public static Transform LerpLocalPositionZ(this Transform transform, ref float lerpTime, float time, float from, float to, Tweener.EaseType ease)
    {
        lerpTime += Time.deltaTime;
        float t = lerpTime / time;

        Vector3 tempPosition = transform.localPosition;
        t = Tweener.Interpolation(t, ease);

        tempPosition.z = Mathf.LerpUnclamped(from, to, t);
        transform.localPosition = tempPosition;

        return transform;
    }
    /// <summary>
    /// World-space counterpart, so from and to must be world coordinates and not coordinates
    /// relative to the parent.
    /// </summary>
    public static Transform LerpPositionX(this Transform transform, ref float lerpTime, float time, float from, float to, Tweener.EaseType ease)
    {
        lerpTime += Time.deltaTime;
        float t = lerpTime / time;

        Vector3 tempPosition = transform.position;
        t = Tweener.Interpolation(t, ease);

        tempPosition.x = Mathf.LerpUnclamped(from, to, t);
        transform.position = tempPosition;

        return transform;
    }

    public static Transform LerpPositionY(this Transform transform, ref float lerpTime, float time, float from, float to, Tweener.EaseType ease = Tweener.EaseType.Linear)
    {
        lerpTime += Time.deltaTime;
        float t = lerpTime / time;

        Vector3 tempPosition = transform.position;
        t = Tweener.Interpolation(t, ease);

        tempPosition.y = Mathf.LerpUnclamped(from, to, t);
        transform.position = tempPosition;

        return transform;
    }
    public static Transform LerpPositionZ(this Transform transform, ref float lerpTime, float time, float from, float to, Tweener.EaseType ease)
    {
        lerpTime += Time.deltaTime;
        float t = lerpTime / time;

        Vector3 tempPosition = transform.position;
        t = Tweener.Interpolation(t, ease);

        tempPosition.z = Mathf.LerpUnclamped(from, to, t);
        transform.position = tempPosition;

        return transform;
    }

    /// <summary>
    /// Blends all three world axes at once, so the position read first is fully replaced by the
    /// blend.
    /// </summary>
    public static Transform LerpPostion(this Transform transform, ref float lerpTime, float time, Vector3 from, Vector3 to, Tweener.EaseType ease)
    {
        lerpTime += Time.deltaTime;
        float t = lerpTime / time;

        Vector3 tempPosition = transform.position;
        t = Tweener.Interpolation(t, ease);

        tempPosition = Vector3.LerpUnclamped(from, to, t);
        transform.position = tempPosition;

        return transform;
    }

    /// <summary>
    /// Writes a world rotation, so any rotation inherited from the parent is overridden for this
    /// frame's result.
    /// </summary>
    public static Transform LerRotation(this Transform transform, ref float lerpTime, float time, Quaternion startPoint, Quaternion endPoint, Tweener.EaseType ease)
    {
        lerpTime += Time.deltaTime;
        float t = lerpTime / time;

        Quaternion tempRotation = transform.rotation;
        t = Tweener.Interpolation(t, ease);

        tempRotation = Quaternion.LerpUnclamped(startPoint, endPoint, t);
        transform.rotation = (tempRotation);

        return transform;
    }

    /// <summary>
    /// Returns a copy that keeps rgb and replaces alpha; Color is a struct, so the colour passed in
    /// is left unchanged.
    /// </summary>
    public static Color WithAlpha(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    /// <summary>
    /// Every Set method returns the same Transform so calls can be chained, e.g.
    /// t.SetPositionX(1).SetPositionY(2).
    /// </summary>
    public static Transform SetPositionX(this Transform transform, float value)
    {
        Vector3 tempPosition = transform.position;
        tempPosition.x = value;
        transform.position = tempPosition;

        return transform;
    }
    public static Transform SetPositionY(this Transform transform, float value)
    {
        Vector3 tempPosition = transform.position;
        tempPosition.y = value;
        transform.position = tempPosition;

        return transform;
    }

    public static Transform SetPositionZ(this Transform transform, float value)
    {
        Vector3 tempPosition = transform.position;
        tempPosition.z = value;
        transform.position = tempPosition;

        return transform;
    }

    /// <summary>
    /// Overwrites all three components, so it has the same effect as assigning a new Vector3 to
    /// position.
    /// </summary>
    public static Transform SetPositionXYZ(this Transform transform, float valueX, float valueY, float valueZ)
    {
        Vector3 tempPosition = transform.position;
        tempPosition.x = valueX;
        tempPosition.y = valueY;
        tempPosition.z = valueZ;
        transform.position = tempPosition;

        return transform;
    }

    /// <summary>
    /// Builds a world rotation from Euler degrees, which Unity applies around z, then x, then y.
    /// </summary>
    public static Transform SetRotation(this Transform transform, float valueX, float valueY, float valueZ)
    {
        Quaternion tempRotation = Quaternion.Euler(valueX, valueY, valueZ);
        transform.rotation = tempRotation;

        return transform;
    }

    /// <summary>
    /// Local variants write relative to the parent, so the world position still follows the parent.
    /// </summary>
    public static Transform SetLocalPositionX(this Transform transform, float value)
    {
        Vector3 tempPosition = transform.localPosition;
        tempPosition.x = value;
        transform.localPosition = tempPosition;

        return transform;
    }

    public static Transform SetLocalPositionY(this Transform transform, float value)
    {
        Vector3 tempPosition = transform.localPosition;
        tempPosition.y = value;
        transform.localPosition = tempPosition;

        return transform;
    }

    public static Transform SetLocalPositionZ(this Transform transform, float value)
    {
        Vector3 tempPosition = transform.localPosition;
        tempPosition.z = value;
        transform.localPosition = tempPosition;

        return transform;
    }
    public static Transform SetLocalPositionXYZ(this Transform transform, float valueX, float valueY, float valueZ)
    {
        Vector3 tempPosition = transform.localPosition;
        tempPosition.x = valueX;
        tempPosition.y = valueY;
        tempPosition.z = valueZ;
        transform.localPosition = tempPosition;

        return transform;
    }
}
