/*
 * Sends each IOnStateChange component on this object OnAway, OnClose, OnVisible, OnOut and then
 * OnInvisible as the player moves right past it. Instead of tracking the player every frame, it
 * predicts from the fixed PlayerMove.speed when the player will reach four x thresholds. It then
 * waits until PlayerInfo.timeSinceLevelWasLoaded reaches each deadline. Each deadline is the
 * travel time from the player's current x plus the previous deadline. This makes it an absolute
 * level time when the previous wait has just ended.
 */
using UnityEngine;
using System.Collections;


[RequireComponent (typeof (SpriteRenderer))]
public class CheckPlayerDistance : MonoBehaviour
{
	float _visibleDistance = 30;
	float _invisibleDistance = 10;
	public float offset;


	IEnumerator Start ()
	{
		IOnStateChange[] changeState = GetComponents <IOnStateChange>();
		float speed = PlayerMove.speed;
		Transform player = GameObject.FindWithTag ("Player").transform;

		// Example with the object at x 100 and offset 0: close 55, visible 70, out 100, invisible
		// 110.
		float closePoint = transform.position.x - offset - _visibleDistance * 1.5f;
		float visiblePoint = transform.position.x - offset - _visibleDistance;
		float outPoint = transform.position.x + offset;
		float invisiblePoint = transform.position.x + offset + _invisibleDistance;


		yield return null;

		float toClosePoint = GetPlayerTime (player.transform.position.x, closePoint, speed);

		if (toClosePoint < 0)
			toClosePoint = 0;

		// A stage is skipped when the player is already past its point, so an object that starts
		// late goes straight to the stage that matches the player's position.
		if (closePoint > player.position.x)
		{
			for (int i = 0; i < changeState.Length; i++)
				changeState[i].OnAway();

			while (PlayerInfo.timeSinceLevelWasLoaded < toClosePoint)
				yield return null;
		}



        float fromCloseToVisiblePoint = GetPlayerTime (player.transform.position.x, visiblePoint, speed);
        fromCloseToVisiblePoint += toClosePoint;

		if(fromCloseToVisiblePoint < 0)
			fromCloseToVisiblePoint = 0;

		if (visiblePoint > player.position.x)
		{
			for (int i = 0; i < changeState.Length; i++)
				changeState[i].OnClose();

			while (PlayerInfo.timeSinceLevelWasLoaded < fromCloseToVisiblePoint)
				yield return null;
		}

        
		float fromVisibleToOutPoint = GetPlayerTime (player.transform.position.x, outPoint, speed);
        fromVisibleToOutPoint += fromCloseToVisiblePoint;

		if(fromVisibleToOutPoint < 0)
			fromVisibleToOutPoint = 0;

		if (outPoint > player.position.x)
		{	
			for (int i = 0; i < changeState.Length; i++)
				changeState[i].OnVisible();

			while (PlayerInfo.timeSinceLevelWasLoaded < fromVisibleToOutPoint)
				yield return null;
		}


        
        float fromOutToInvisiblePoint = GetPlayerTime (player.transform.position.x, invisiblePoint, speed);
        fromOutToInvisiblePoint += fromVisibleToOutPoint;
		
        if (invisiblePoint > player.position.x)
		{	
			for (int i = 0; i < changeState.Length; i++)
				changeState[i].OnOut();
			
			while (PlayerInfo.timeSinceLevelWasLoaded < fromOutToInvisiblePoint)
				yield return null;

			for (int i = 0; i < changeState.Length; i++)
				changeState[i].OnInvisible();
		}
	}


	/// <summary>
	/// Returns signed seconds to travel at speed, for example 40 to 55 at speed 5 gives 3. A target
	/// behind the player gives a negative time.
	/// </summary>
	float GetPlayerTime (float from, float to, float speed)
	{
		float distance = to - from;
		float time = distance / speed;

		return time;
	}
}
