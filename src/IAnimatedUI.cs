/*
 * Declares a read-write AnimationTime and a PlayAnimation that takes a reverse flag.
 */
using UnityEngine;

public interface IAnimatedUI
{
    float AnimationTime
    {
        get;
        set;
    }

    void PlayAnimation(bool reverse);
}
