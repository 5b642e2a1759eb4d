/*
 * Declares LevelLocked, which takes a bool locked flag.
 */
using UnityEngine;

public interface ILockedLevel
{
    void LevelLocked(bool locked);
}
