/*
 * Declares one parameterless Move call.
 */
using UnityEngine;

public interface IMoveableEnemy
{
    void Move ();
}
