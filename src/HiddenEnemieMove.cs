/*
 * Slides this object onto its parent's position over 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class HiddenEnemieMove : MonoBehaviour, IMoveableEnemy {

    float time = 0.3f;

    public void Move()
    {
        StartCoroutine(StartAnim_Coroutine(time));
    }

    private IEnumerator StartAnim_Coroutine(float time)
    {
        Vector3 parentPos = transform.parent.position;
        float currentLerpTime = 0;
        while (currentLerpTime < time)
        {
            currentLerpTime += Time.deltaTime;
            float t = currentLerpTime / time;
            float perc = Tweener.Interpolation(t, Tweener.EaseType.Linear);
            // Each frame lerps from the current position, not a fixed start, so each step covers a
            // share of the gap that is left. The snap after the loop makes it land exactly.
            transform.position = Vector3.LerpUnclamped(transform.position, parentPos, perc);
            yield return null;
        }
        transform.position = parentPos;
    }
}
