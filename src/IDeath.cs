/*
 * Declares one parameterless PlayAnimation, the same shape as IAnimated but a separate type.
 */
using UnityEngine;

public interface IDeath
{
    void PlayAnimation();
}
