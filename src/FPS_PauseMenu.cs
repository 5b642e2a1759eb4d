/*
 * Records the unscaled frame rate of every frame into a fixed 2048-slot ring buffer for as long as
 * the object is alive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

//http://answers.unity3d.com/questions/505095/automated-benchmark-utility.html
public class FPS_PauseMenu : MonoBehaviour
{
    [HideInInspector]
    public int[] fpsBuffer;
    private int fpsBufferIndex;
    private int frameRange = 2048;

    void Awake()
    {
        //array holding last X frames
        fpsBuffer = new int[frameRange];
    }

    /// <summary>
    /// Start runs as a coroutine that resumes once per frame, so UpdateBuffer takes one sample per
    /// frame without an Update method.
    /// </summary>
    IEnumerator Start()
    {
        while (true)
        {
            UpdateBuffer();
            yield return null;
        }
    }

    void UpdateBuffer()
    {
        //increment through the buffer frame rate
        fpsBuffer[fpsBufferIndex++] = (int)(1f / Time.unscaledDeltaTime);

        //array sizeLimit, reset to beginning
        if (fpsBufferIndex >= frameRange)
        {
            // Wrapping to zero overwrites the oldest sample, so the buffer holds the last 2048
            // frames; unscaledDeltaTime ignores Time.timeScale, e.g. a 0.016 s frame stores 62.
            fpsBufferIndex = 0;
        }
    }
}
