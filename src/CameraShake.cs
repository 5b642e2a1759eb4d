/*
 * Shakes this object around its parent's position when a camera-shake event arrives, and the
 * random offset shrinks linearly as the remaining time runs down to zero.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
    void OnEnable()
    {
        EventManager.onCameraShake += Shake;
    }

    void OnDisable()
    {
        EventManager.onCameraShake -= Shake;
    }

    void Shake (float amount, float time)
    {
        // Remove the event subscription. 
        // Delete this line if you want continues shake.
        EventManager.onCameraShake -= Shake;
        // The handler removes itself first, so it ignores later shake events until OnEnable
        // subscribes it again.
        StartCoroutine (Shake_Coroutine(amount, time));
    }
    System.Collections.IEnumerator Shake_Coroutine(float amount, float time)
    {
        while (time > 0)
        {
            time -= Time.deltaTime;
            Vector3 shakePos = transform.parent.position;
            shakePos += Random.insideUnitSphere * time * amount;
            transform.position = shakePos;
            yield return null;
        }
    }
}
