/*
 * Exposes the object's world x and an Inspector-set colour through the IDebugable properties
 * Position and Color.
 */
using UnityEngine;

public class DebugFpsEvents : MonoBehaviour, IDebugable
{
    public float Position
    {
        get
        {
            return transform.position.x;
        }
    }

    public Color Color
    {
        get
        {
            return _color;
        }
    }

    public Color _color;
}
