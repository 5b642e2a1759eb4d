/*
 * Exposes a read-only Color and a read-only float Position.
 */
using UnityEngine;

public interface IDebugable
{
    Color Color
    {
        get;
    }

    float Position
    {
        get;
    }
}
