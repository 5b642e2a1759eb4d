/*
 * Declares one parameterless PlayAnimation call.
 */
using UnityEngine;

public interface IAnimated
{
    void PlayAnimation();
}
