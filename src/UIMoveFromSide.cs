/*
 * Implements IAnimatedUI by sliding a RectTransform in from one edge of its parent to its layout
 * position, and back again on reverse. Start records the layout position as endPosition, moves the
 * rect to the edge start position, and scales delay and animationTime by the UITransform's speed.
 * PlayAnimation invokes Aimation, which moves to the end, or AnimationReverse, which moves back to
 * the start, after delay. Each of them plays menu sound soundNumber. OnDisable puts the rect back
 * at its start position, so re-enabling starts it at the edge again.
 */
using UnityEngine;

public class UIMoveFromSide : MonoBehaviour, IAnimatedUI
{
    public float delay;

    public enum Side { Top, Left, Bottom, Right}

    public Side side;

    Vector3 endPosition;
    Vector3 startPosition;

    [Tooltip("Rect Transform = this Rect Transform if field is empty")]
    public RectTransform rect;

    [Tooltip("Rect Transform = parent Rect Transform if field is empty")]
    public RectTransform rectMain;

    public UITransform uITransform;

    public float animationTime = 0.5f;

    public Tweener.EaseType ease = Tweener.EaseType.EaseOutBounce;
    bool reverse;
    public Tweener.EaseType easeReverse = Tweener.EaseType.EaseOutBounce;
    public int soundNumber;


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

    void Start()
    {
            
        if (rect == null)
            rect = GetComponent<RectTransform>();
        if (rectMain == null)
            rectMain = transform.parent.GetComponent<RectTransform>();
        // Looks for a UITransform among the parent's children first, then among the grandparent's
        // children.
        if (uITransform == null)
        {
            uITransform = transform.parent.GetComponentInChildren<UITransform>();
            if (uITransform == null)
            {
                Transform trans = transform.parent.GetComponent<Transform>();
                uITransform = trans.transform.parent.GetComponentInChildren<UITransform>();
            }
        }

        if (rect != null)
        {
            // The end point is the position the rect has when Start runs, captured before the rect
            // is moved to the edge.
            endPosition = rect.localPosition;
            rect.localPosition = ReturnStartPosition();

            // The scaling happens once, in Start. For example, delay 0.2 with speed 1.5 becomes
            // 0.3.
            delay *= uITransform.speed;
            animationTime *= uITransform.speed; 
        }
    }

    public void Aimation()
    {
        // Both move methods use easeReverse whenever the last PlayAnimation call was a reverse
        // one.
        Tweener.EaseType easeTemp = ease;
        if (reverse)
            easeTemp = easeReverse;

        uITransform.Move(rect, animationTime, endPosition, easeTemp);
        // The sound is sent even when soundNumber is 0, unlike UIFadeImageAlpha, which skips 0.
        EventManager.OnPlayMenuSound(soundNumber);
    }

    public void AnimationReverse()
    {
        Tweener.EaseType easeTemp = ease;
        if (reverse)
            easeTemp = easeReverse;

        uITransform.Move(rect, animationTime, startPosition, easeTemp);
        EventManager.OnPlayMenuSound(soundNumber);
    }

    public void PlayAnimation(bool reverse)
    {
        this.reverse = reverse;
        if (reverse)
            Invoke("AnimationReverse", delay);
        else
            Invoke("Aimation", delay);
    }

    /// <summary>
    /// Keeps the rect's coordinate on the axis it does not slide along and takes the parent's edge
    /// offset for the other axis. For example, Left with offsetMin.x of -400 and a local y of 50
    /// gives (-400, 50, 0). The result is also stored in startPosition, which AnimationReverse
    /// moves to.
    /// </summary>
    Vector3 ReturnStartPosition()
    {
        Vector3 startPos = Vector3.zero;

        switch (side)
        {
            case Side.Top:
                startPos = new Vector3(rect.localPosition.x, rectMain.offsetMax.y);
                break;
            case Side.Bottom:
                startPos = new Vector3(rect.localPosition.x, rectMain.offsetMin.y);
                break;
            case Side.Right:
                startPos = new Vector3(rectMain.offsetMax.x, rect.localPosition.y);
                break;
            case Side.Left:
                startPos = new Vector3(rectMain.offsetMin.x, rect.localPosition.y);
                break;
            default:
                break;
        }
        startPosition = startPos;
        return startPos;
    }

    void OnDisable()
    {
        // The start point is computed again from the rect's current position on the axis it keeps.
        rect.localPosition = ReturnStartPosition();
    }
   
}
