/*
 * Moves an enemy from its start to an end point just in time to meet the player, then optionally
 * back. Start polls the player's estimated arrival time at the end point at shorter and shorter
 * intervals: every 5 seconds, then every second, then every frame. The eased move starts once
 * arrival is within moveDuration. movingToEndPos is true only during the outward move.
 */
using UnityEngine;
using System.Collections; 

public class MovingEnemy : MonoBehaviour
{
    public Transform endPoint;

    public float offset;

    public float moveDuration = 1f;
    public Tweener.EaseType easeTypeToEndPoint;
    public bool repeatOnce;
    public float moveDurationBack = 1f;
    public Tweener.EaseType easeTypeFromEndPoint;

    private Transform thisTransform;
    [HideInInspector]
    public bool movingToEndPos;

    private float pollInterval = 1f;
    private float longPollInterval = 5f;
    WaitForSeconds _waitForSeconds;
    WaitForSeconds _waitForFiveSeconds;

    /// <summary>
    /// Caches the Transform on first use and shadows Component.transform for code that uses this
    /// type.
    /// </summary>
    public Transform transform
    {
        get
        {
            if (thisTransform == null)
            {
                thisTransform = base.transform;
            }

            return thisTransform;
        }
    }

    void Awake()
    {
        // Hides the end marker's mesh so that only its position is used.
        MeshRenderer renderer = endPoint.GetComponent<MeshRenderer>();
        if (renderer)
        {
            renderer.enabled = false;
        }

        _waitForSeconds = new WaitForSeconds(pollInterval);
        _waitForFiveSeconds = new WaitForSeconds(longPollInterval);
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

	IEnumerator Start()
    {
        float playerTime = float.MaxValue;
        yield return null;

        while (true)
        {
            // Arrival time is (end x - player x - offset) / PlayerMove.speed; e.g. end 100, player
            // 40, offset 10 and speed 5 give 10 s, which is below 15, so the 5-second polling
            // stops.
            playerTime = GetPlayerTime(PlayerInfo.position.x, endPoint.position.x, PlayerMove.speed, offset);
            if (playerTime < longPollInterval * 3)
            {
                break;
            }
            yield return _waitForFiveSeconds;
        }

        // The second phase polls once a second until arrival is within 3 s.
        while (playerTime > pollInterval * 3)
        {
            yield return _waitForSeconds;
            playerTime = GetPlayerTime(PlayerInfo.position.x, endPoint.position.x, PlayerMove.speed, offset);
        }

        // The last phase checks every frame, so the move starts no more than one frame after
        // arrival time falls to moveDuration.
        while (playerTime > moveDuration)
        {
            yield return null;
            playerTime = GetPlayerTime(PlayerInfo.position.x, endPoint.position.x, PlayerMove.speed, offset);
        }

        movingToEndPos = true;
        float currentLerpTime = 0f;
		// Start and end are captured when the move begins, so later changes to endPoint have no
		// effect.
		Vector3 startPos = transform.position;
		Vector3 endPos = endPoint.position;

		while (currentLerpTime < moveDuration) 
		{
		    currentLerpTime += Time.deltaTime;
		    float t = currentLerpTime / moveDuration;
		    float perc = Tweener.Interpolation(t, easeTypeToEndPoint);
			transform.position = Vector3.LerpUnclamped (startPos, endPos, perc);

			yield return null;
		}
        // Snaps to the exact end, since the last eased step can stop short of it or pass it.
        transform.position = endPos;
        movingToEndPos = false;
        // The return runs time backwards from moveDurationBack to 0, so t goes from 1 to 0 and the
        // easing curve is traced in reverse.
        currentLerpTime = moveDurationBack;

        if (repeatOnce)
        {
            while (currentLerpTime > 0f)
            {
                currentLerpTime -= Time.deltaTime;
                float t = currentLerpTime / moveDurationBack;
                float perc = Tweener.Interpolation(t, easeTypeFromEndPoint);
                transform.position = Vector3.LerpUnclamped(startPos, endPos, perc);
                yield return null;
            }
            transform.position = startPos;
        }
	}

    /// <summary>
    /// A negative result means the player has already passed the point minus the offset; a speed of
    /// 0 gives an infinite or NaN time.
    /// </summary>
    float GetPlayerTime(float from, float to, float speed, float offset)
    {
        float distance = to - from - offset;

        return distance / speed;
    }
}
