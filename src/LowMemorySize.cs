/*
 * Hides or destroys its object when the device has under 1000 MB of system memory, under 500 MB of
 * graphics memory, or no Everyplay support.
 */
using UnityEngine;

public class LowMemorySize : MonoBehaviour
{

    public bool destroy;

    private void Awake()
    {
        if (SystemInfo.systemMemorySize < 1000 || SystemInfo.graphicsMemorySize < 500 || !Everyplay.IsSupported())
        {
            if (destroy)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive (false);
            }
        }
    }
}
