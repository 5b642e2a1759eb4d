/*
 * Declares a settable Vector3 Position, StartDeathAction and an int DeathNumber.
 */
using UnityEngine;

public interface IEnemy
{
    Vector3 Position
    {
        get;
        set;
    }

    void StartDeathAction();
    int DeathNumber();
}
