/*
 * On Start, collects every IAnimatedUI and IChangeUI on this object and its children, plays each
 * animation forward, then applies each UI change.
 */
using UnityEngine;

public class PlayEndMenuAnimationUI : MonoBehaviour
{
    IAnimatedUI[] animations;
    IChangeUI[] changeUI;

    void Start()
    {
        animations = GetComponentsInChildren<IAnimatedUI>();
        changeUI = GetComponentsInChildren<IChangeUI>();

        foreach (IAnimatedUI animation in animations)
        {
            animation.PlayAnimation(false);
        }
        // The changes run after the animations have only been scheduled. UIChangeStarImage's new
        // soundNumber still takes effect because UIMoveFromSide reads it inside the method it
        // invokes later.
        foreach (IChangeUI uI in changeUI)
        {
            uI.ChangeUI();
        }
    }
}
