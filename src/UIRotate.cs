/*
 * Rotation entrance animation for a UI element, implementing IAnimatedUI. Start saves the
 * element's current rotation as the target and snaps it to a rotation of angels on one axis.
 * PlayAnimation later tweens the element back through UITransform.Rotate after delay and raises a
 * menu sound event. Awake fills empty references from the parent hierarchy. Start multiplies delay
 * and duration by UITransform.speed.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour, IAnimatedUI {
    public float delay;
    public float angels;
    public Axis axis;
    [Tooltip("Rect Transform = this Rect Transform if field is empty")]
    public RectTransform rect;
    [Tooltip("Rect Transform = parent Rect Transform if field is empty")]
    public RectTransform rectMain;
    public UITransform uITransform;
    public int soundNumber;

    public float animationTime = 0.5f;
    public Tweener.EaseType ease = Tweener.EaseType.EaseOutBounce;

    private Vector3 endRotation;

    public enum Axis {
        Z,
        X,
        Y
    }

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
            // Searches the parent's children first, then the grandparent's children if nothing is
            // found.
            uITransform = transform.parent.GetComponentInChildren<UITransform>();
            if (uITransform == null) {
                Transform parent = transform.parent.GetComponent<Transform>();
                uITransform = parent.transform.parent.GetComponentInChildren<UITransform>();
            }
        }
    }

    private void Start() {
        endRotation = rect.rotation.eulerAngles;
        // The start rotation replaces all three axes, e.g. axis Y with angels 90 starts at (0, 90,
        // 0) even if the target has X or Z values.
        rect.rotation = Quaternion.Euler(ReturnStartRotation());

        // Applied once, e.g. speed 2 turns delay 0.3 and animationTime 0.5 into 0.6 and 1.0.
        delay *= uITransform.speed;
        animationTime *= uITransform.speed;
    }

    public void PlayAnimation(bool reverse) {
        // The reverse flag is ignored; Invoke counts scaled time, so it waits while Time.timeScale
        // is 0, and it finds Aimation by name.
        Invoke("Aimation", delay);
    }

    private Vector3 ReturnStartRotation() {
        Vector3 euler = Vector3.zero;
        switch (axis) {
            case Axis.X:
                euler = new Vector3(angels, 0.0f, 0.0f);
                break;
            case Axis.Y:
                euler = new Vector3(0.0f, angels, 0.0f);
                break;
            case Axis.Z:
                euler = new Vector3(0.0f, 0.0f, angels);
                break;
            default:
                break;
        }
        return euler;
    }

    public void Aimation() {
        uITransform.Rotate(rect, animationTime, endRotation, ease);
        EventManager.OnPlayMenuSound(soundNumber);
    }
}
