/*
 * Collects the IAnimatedUI components on this object and its children in Awake, then plays each of
 * them forward in Start.
 */
using UnityEngine;

public class PlayInitSceneAnimation : MonoBehaviour
{
    IAnimatedUI[] animations;

    void Awake()
    {
        animations = GetComponentsInChildren<IAnimatedUI>();
    }

    void Start()
    {
        foreach (IAnimatedUI animation in animations)
        {
            animation.PlayAnimation(false);
        }
    }
}
