/*
 * The coroutine jiggles the object in x and y around its start position for two seconds, with the
 * radius shrinking from 0.1 to 0, then restores the start position.
 */
using UnityEngine;
using System.Collections;

public class ShakeObeject : MonoBehaviour {

    IEnumerator Shake_Coroutine()
    {
        Vector3 startPos = transform.position;
        float time = 2.0f;
        float amount = 0.1f;

        while (time > 0f)
        {
            time -= Time.deltaTime;

            transform.position = startPos + (Vector3)(Random.insideUnitCircle * time * amount);

            yield return null;
        }

        transform.position = startPos;
    }


}
