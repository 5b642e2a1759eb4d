/*
 * Plain class, not a component, holding a single public CircleCollider2D field.
 */
using UnityEngine;

public class PlatformCollider
{
    public CircleCollider2D sda;
}
