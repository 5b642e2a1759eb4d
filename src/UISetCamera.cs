/*
 * Points the canvas at the camera tagged MainCamera and applies planeDistance whenever this object
 * is enabled or a level loads. A canvas left unassigned is taken from this object, and an object
 * tagged MainCamera with a Camera component must exist.
 */
using UnityEngine;

public class UISetCamera : MonoBehaviour
{

    public Canvas canvas;
    public float planeDistance = 50f;

    private void OnEnable()
    {
        SetCamera();
    }

    private void OnLevelWasLoaded()
    {
        SetCamera();
    }

    private void SetCamera()
    {
        if (canvas == null)
        {
            canvas = GetComponent<Canvas>();
        }
        GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
        canvas.worldCamera = camera.GetComponent<Camera>();
        canvas.planeDistance = planeDistance;
    }
}
