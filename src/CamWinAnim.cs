/*
 * Drives the camera's win sequence from two events. A player-win event starts two coroutines that
 * run side by side on the same camera. One eases the local rotation from its current value to a
 * fixed Euler target, and the other eases the field of view down to 10 over 2.5 seconds. A
 * separate win-animation event starts a five-second shake that moves the world position more each
 * frame. Awake caches the target quaternion and the Camera that both handlers depend on.
 */
using UnityEngine;
using System.Collections;

public class CamWinAnim : MonoBehaviour
{
    Vector3 endRotation = new Vector3(28.5f, 39f, 18.8f);
    /// <summary>
    /// Passed as a duration in seconds to the rotation coroutine, not used as an angular speed.
    /// </summary>
    float rotationSpeed = 4f;
    /// <summary>
    /// Built once in Awake from endRotation; the rotation coroutine lerps toward it.
    /// </summary>
    Quaternion endRotationQuat;
    Camera cam;
    void OnEnable ()
    {
        EventManager.onPlayerWin += OnWin;
        EventManager.onStartWinAnim += OnAnim;
    }
    void OnDisable()
    {
        EventManager.onPlayerWin -= OnWin;
        EventManager.onStartWinAnim -= OnAnim;
    }
    void Awake ()
    {
        endRotationQuat = Quaternion.Euler(endRotation);
        cam = GetComponent < Camera>();
    }
    void OnWin (OnWin onWin)
    {
        StartCoroutine(CamRotation_Coroutine(rotationSpeed));
        StartCoroutine(CamFieldOfView_Coroutine(2.5f));
    }
    IEnumerator CamFieldOfView_Coroutine(float time)
    { 
        float startPos = cam.fieldOfView;
        float lerpTime = 0f;
        // The loop exits once lerpTime reaches time, so the final perc can be slightly above 1;
        // Mathf.Lerp clamps it, leaving the field of view at exactly 10.
        while(lerpTime < time)
        {
            lerpTime += Time.deltaTime;
            float perc = lerpTime / time;
            perc = Tweener.Interpolation(perc, Tweener.EaseType.EaseInCubic);
            float val = Mathf.Lerp(startPos, 10f, perc);
            cam.fieldOfView = val;
            yield return null;
        }
    }
    IEnumerator CamRotation_Coroutine(float time)
    {
        Quaternion startRotatePoint = transform.localRotation;
        float lerpTime = 0f;
        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;
            float perc = lerpTime / time;
            perc = Tweener.Interpolation(perc, Tweener.EaseType.EaseInOutSpecial);
            Quaternion rotate = transform.localRotation;
            // LerpUnclamped lets an eased value outside 0..1 go past endRotationQuat or back past
            // the start, and the last frame's perc can exceed 1 by one frame's delta.
            rotate = Quaternion.LerpUnclamped(startRotatePoint, endRotationQuat, perc);
            transform.localRotation = rotate;
            yield return null;
        }
    }
    void OnAnim()
    {
        StartCoroutine(Shake_Coroutine (5f));
    }
    IEnumerator Shake_Coroutine(float duration)
    {
        float lerpTime = 0f;
        float sensitivity = 0.2f;
        float random = 0.02f;
        int direction = 1;
        while (lerpTime < duration)
        {
            // While timeScale is 0 the coroutine waits here each frame without advancing lerpTime,
            // so the shake picks up where it stopped.
            if(Time.timeScale == 0f)
            {
                while(Time.timeScale <= 0f)
                {
                    yield return null;
                }
            }
            // direction flips every frame, so the diagonal offset alternates sign and the camera
            // jitters back and forth.
            if (direction == 1)
            {
                direction = -1;
            }
            else
            {
                direction = 1;
            }
            lerpTime += Time.deltaTime;
            float perc = lerpTime / duration;
            Vector3 pos = transform.position;
            // Offsets add to the current position, not a saved origin, and grow with perc: at perc
            // 0.5 each axis moves by 0.2 * 0.5 = ±0.1, plus up to ±0.02 noise.
            pos.y += sensitivity * perc * direction;
            pos.x += sensitivity * perc * direction;
            pos.z += sensitivity * perc * direction;
            pos.y += UnityEngine.Random.Range(-random, random);
            pos.x += UnityEngine.Random.Range(-random, random);
            pos.z += UnityEngine.Random.Range(-random, random);
            transform.position = pos;
            yield return null;
        }
    }
}
