/*
 * Declares a read-only Vector2 TransformPosition, two visibility callbacks and
 * AddToTheVisibleList.
 */
using UnityEngine;

public interface IVisualizable
{
    Vector2 TransformPosition
    {
        get;
    }

    void ObjectIsVisible();
    void ObjectIsInvisilbe();

    void AddToTheVisibleList();
}
