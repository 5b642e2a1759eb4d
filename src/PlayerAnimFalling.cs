/*
 * Replays an elastic stretch of this object's Y scale from scaleSize back to 1 after each landing,
 * until the player dies.
 */
using UnityEngine;
using System.Collections;

public class PlayerAnimFalling : MonoBehaviour
{
    public float durration = 1f;
    public float scaleSize = 0.3f;

    void OnEnable()
    {
        EventManager.onPlayerLanding += OnLanding;
        EventManager.onPlayerDeath += OnDeath;
    }

    void OnDisable()
    {
        EventManager.onPlayerLanding -= OnLanding;
        EventManager.onPlayerDeath -= OnDeath;
    }

    /// <summary>
    /// Unsubscribing on death stops later landings from starting the stretch; a stretch already
    /// running still finishes.
    /// </summary>
    void OnDeath(int number)
    {
        EventManager.onPlayerLanding -= OnLanding;
    }

    void OnLanding()
    {
        StartCoroutine(JumpMoveUpDown_Coroutine(scaleSize, durration));
    }

    /// <summary>
    /// Runs for time seconds; LerpUnclamped lets eased values outside 0 to 1 move the scale past 1
    /// or below from.
    /// </summary>
    IEnumerator JumpMoveUpDown_Coroutine(float from, float time)
    {
        float lerpTime = 0.0f;
        while (lerpTime < time)
        {
            lerpTime = lerpTime + Time.deltaTime;
            float perc = lerpTime / time;

            perc = Tweener.Interpolation(perc, Tweener.EaseType.EaseOutElastic);

            Vector3 scale = transform.localScale;
            scale.y = Mathf.LerpUnclamped(from, 1.0f, perc);
            transform.localScale = scale;

            yield return null;
        }
    }
}
