/*
 * The player's input: true while the tap (mouse button 0) is held, read again every frame.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public bool input;

    void Update()
    {
        input = Input.GetMouseButton(0);
    }
}
