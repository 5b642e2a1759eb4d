/*
 * Implements IAnimated; PlayAnimation only calls SetPosition, and neither SetPosition nor
 * SetObjectActive contains any statements.
 */
using UnityEngine;

public class TriangleDeathAnim : MonoBehaviour, IAnimated
{

    public void PlayAnimation()
    {
        SetPosition();
    }

    public void SetPosition()
    {
    }

    public void SetObjectActive(bool active)
    {
    }
}
