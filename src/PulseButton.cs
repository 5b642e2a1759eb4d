/*
 * Makes a UI button pulse while it is enabled. A coroutine runs two scale cycles of 0.6 s between
 * from and to, waits one second, and repeats. A pointer press stops the pulsing and restores the
 * normal scale. The pulsing restarts only the next time the object is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PulseButton : MonoBehaviour, IPointerDownHandler
{
    // fields

    // Properties
    // Main button RectTransform
    private RectTransform rectTransform;

    private WaitForSeconds waitForSecondsLonger;

    private Vector3 from = Vector3.one;
    /// <summary>
    /// Target scale squashes x and stretches y.
    /// </summary>
    private Vector3 to = new Vector3(0.6f, 1.3f, 0);


    private Tweener.EaseType ease = Tweener.EaseType.EaseInOutSine;
    private float time = 0.6f;
    private float pauseTime = 1.0f;
    //delegates

    //main class methods
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        // Cached once so each pause reuses the same wait object.
        waitForSecondsLonger = new WaitForSeconds(pauseTime);
    }

    private void OnEnable()
    {
        StartCoroutine(ScaleButton_Coroutine(from,to, time, ease));
    }

    private void OnDisable()
    {

    }

    // Interaction with UI
    public void OnPointerDown(PointerEventData eventData)
    {
        // Also cancels a pause in progress; resetting the scale keeps the button from staying
        // mid-pulse.
        StopAllCoroutines();
        rectTransform.localScale = from;
    }


    // IEnumerator for this class
    private System.Collections.IEnumerator ScaleButton_Coroutine(Vector3 from, Vector3 to, float time, Tweener.EaseType easeType)
    {
        float lerpTime = 0;
        while (true)
        {
            int counter = 0;
            // counter counts finished cycles, so 0 and 1 give two cycles before each pause.
            while (counter <= 1)
            {
                // like a time + to real time
                lerpTime += Time.deltaTime;
                if (lerpTime > time)
                {
                    // On overshoot lerpTime restarts at 0 rather than carrying the remainder over.
                    lerpTime = 0;
                    counter++;
                }
                // count t value
                float t = lerpTime / time;
                // count percent for ease function
                float perc = Tweener.Interpolation(t, easeType);

                // depending on lerpTime value choose direction
                if (time * 0.5 > lerpTime)
                {
                    rectTransform.localScale = Vector3.LerpUnclamped(from, to, perc);
                }
                else
                {
                    rectTransform.localScale = Vector3.LerpUnclamped(to, from, perc);
                }
                // has to be included always
                yield return null;
            }

            yield return waitForSecondsLonger;
        }
    }
}
