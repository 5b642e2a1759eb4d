/*
 * Plays a looping sound on a platform while it is visible and bends the pitch during two movements
 * of the parent object. Awake registers it with the scene's VisibleObjectsManager, which switches
 * isVisible through the two visibility callbacks. Start is a coroutine that waits for visibility
 * and starts the loop. It then watches for the parent's PlatformMove entering MovingAfterJump and
 * for the parent's MovingEnemy moving to its end position. Each movement gets one pitch rise and
 * fall. When visibility ends, the coroutine stops the sound and disables the AudioSource.
 */
using UnityEngine;
using System.Collections;

public class PlayPlatfromSound : MonoBehaviour , IVisualizable
{
    AudioSource source;
    SoundPlayerSimple soundPlayer;
    PlatformMove platformMove;
    Set3DSounds set3Dsounds;
    MovingEnemy movingEnemy;
    bool isVisible;
    public float pitchRange1 = 2f;
    public float pitchRange2 = 3f;

    /// <summary>
    /// Gives the visibility manager this object's 2D position through IVisualizable.
    /// </summary>
    public Vector2 TransformPosition
    {
        get
        {
            return transform.position;
        }
    }

    void Awake ()
    {
        source = GetComponent<AudioSource>();
        soundPlayer = GetComponent<SoundPlayerSimple>();
        platformMove = transform.parent.GetComponent<PlatformMove>();
        movingEnemy = transform.parent.GetComponent<MovingEnemy>();
        AddToTheVisibleList ();
    }
    void OnDestroy()
    {
        // Stops the looping sound when the object is destroyed.
        soundPlayer.StopSound();
        StopAllCoroutines();
    }
	public void ObjectIsVisible()
	{
        isVisible = true;
	}
	
	public void ObjectIsInvisilbe()
	{
        isVisible = false;
    }
	IEnumerator Start ()
    {
        // Wait for visible
        while (!isVisible)
        {
            yield return null;
        }

        soundPlayer.PlaySoundLooped();
        bool sound01Played = false;
        bool sound02Played = false;
        // A pitch sweep runs to completion even if isVisible turns false partway through;
        // visibility is checked only between sweeps.
        while (isVisible)
        {
            // Tall and high pitch sound
            if(!sound01Played && platformMove.platformMoveState == PlatformMove.PlatformMoveState.MovingAfterJump)
            {
                float lerpTime = 0f;
                // speed is used as the sweep's total duration in seconds. With speed 2, pitch
                // rises from 1 to pitchRange1 over the first second.
                float halfTime = platformMove.speed * 0.5f;
                while(lerpTime < halfTime)
                {
                    lerpTime += Time.deltaTime;
                    float percentage = lerpTime / halfTime;
                    source.pitch = Mathf.Lerp(1f, pitchRange1, percentage);
                    yield return null;
                }
                // The falling half reuses lerpTime from the rise, so it covers only the remaining
                // half of the duration.
                while(lerpTime < platformMove.speed)
                {
                    lerpTime += Time.deltaTime;
                    float percentage = lerpTime / platformMove.speed;
                    source.pitch = Mathf.Lerp(pitchRange1, 1f, percentage);
                    yield return null;
                }
                sound01Played = true;
                yield return null;
            }
            // Uses the same rise-and-fall pattern for the MovingEnemy move, with moveDuration and
            // pitchRange2.
            if (!sound02Played && movingEnemy.movingToEndPos)
            {
                float lerpTime = 0f;
                float halfTime = movingEnemy.moveDuration * 0.5f;
                while(lerpTime < halfTime)
                {
                    lerpTime += Time.deltaTime;
                    float percentage = lerpTime / halfTime;
                    source.pitch = Mathf.Lerp(1f, pitchRange2, percentage);
                    yield return null;
                }
                while(lerpTime < movingEnemy.moveDuration)
                {
                    lerpTime += Time.deltaTime;
                    float percentage = lerpTime / movingEnemy.moveDuration;
                    source.pitch = Mathf.Lerp(pitchRange2, 1f, percentage);
                    yield return null;
                }
                sound02Played = true;
                yield return null;
            }
            yield return null;
        }

        // Once the object leaves view the coroutine ends for good; becoming visible again does not
        // restart it.
        soundPlayer.StopSound();
        source.enabled = false;
    }
    /// <summary>
    /// Requires an object tagged VisibleManager that has a VisibleObjectsManager when Awake runs.
    /// </summary>
    public void AddToTheVisibleList()
    {
        GameObject go = GameObject.FindGameObjectWithTag("VisibleManager");
        VisibleObjectsManager visibleManager = go.GetComponent<VisibleObjectsManager>();
        visibleManager.Add (this);
    }
}
