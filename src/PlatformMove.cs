/*
 * Makes the platform react when the player jumps from it or starts falling off it, with a short
 * dip or lift and a tilt that then spring back. OnJump and OnFalling first check that the player
 * stands just above the collider's top edge. They then start a move coroutine and a rotation
 * coroutine together. Each coroutine eases out toward its target and then returns linearly in half
 * the time. Only the rotation coroutine updates platformMoveState.
 */
using UnityEngine;
using System.Collections;


public class PlatformMove : MonoBehaviour 
{
	[HideInInspector]
	public PlatformMoveState platformMoveState;
	/// <summary>
	/// The bounds of this collider decide whether the player counts as standing on the platform.
	/// </summary>
	public Collider2D platformCollider;

	[Header ("When Player Jump")]
	public float distance = 1;
	public float maxRotationAngle = 30;
	float rotation;
	/// <summary>
	/// The value is a duration in seconds, which is why a smaller number moves faster.
	/// </summary>
	[Range(0.2f, 2f)][Tooltip ("Smaller number = faster Move")]
	public float speed = 0.48f; 

	[Header ("When Player falling out of platform")]
	public float distanceFalling = 1;
	public float maxRotationAngleFalling = 30;
	[Range(0.2f, 2f)][Tooltip ("Smaller number = faster Move")]
	public float speedFalling = 0.48f; 


	void OnEnable()
	{
		EventManager.onPlayerJump += OnJump;
		EventManager.onPlayerStartFalling += OnFalling;
		platformMoveState = PlatformMoveState.Nothing;
	}


	void OnDisable()
	{
		EventManager.onPlayerJump -= OnJump;
		EventManager.onPlayerStartFalling -= OnFalling;
	}


	void OnFalling()
	{	
		if (!PlayerInfo.death)
		{
			Vector3 playerPosition = PlayerInfo.position;

			Vector2 platformPointMin = new Vector2 (platformCollider.bounds.min.x,	platformCollider.bounds.max.y);
			Vector2 platformPointMax = new Vector2 (platformCollider.bounds.max.x,	platformCollider.bounds.max.y);

			// The player must be between the left edge and one unit past the right edge, and
			// within one unit above the top. Jumps use the same test with an extra unit on the
			// left.
			if (playerPosition.x > platformPointMin.x && playerPosition.x < platformPointMax.x + 1 
				&& playerPosition.y > platformPointMax.y && playerPosition.y < platformPointMax.y + 1 )
			{
				// A positive distanceFalling raises the platform, while a jump lowers it by
				// distance.
				StartCoroutine (MoveEnemyDown(speedFalling, transform.position.y + distanceFalling));
				StartCoroutine (Rotate_Coroutine (speedFalling, maxRotationAngleFalling));
			}
		}
	}


	void OnJump(bool repeated)
	{
		// A coarse check of six units either side, made before reading the collider bounds.
		int pointPosition = 6;
		if (transform.position.x + pointPosition > PlayerInfo.position.x)
		{
			if (transform.position.x - pointPosition < PlayerInfo.position.x && !PlayerInfo.death)
			{
				float platformCenter = platformCollider.bounds.center.x;
				Vector3 playerPosition = PlayerInfo.position;

				Vector2 platformPointMin = new Vector2 (platformCollider.bounds.min.x,	platformCollider.bounds.max.y);
				Vector2 platformPointMax = new Vector2 (platformCollider.bounds.max.x,	platformCollider.bounds.max.y);

				if (playerPosition.x > platformPointMin.x - 1 && playerPosition.x < platformPointMax.x + 1 
					&& playerPosition.y > platformPointMax.y   && playerPosition.y < platformPointMax.y + 1 )
				{
					float distanceFromPlayer = playerPosition.x - platformCenter;
					// The tilt scales with the player's offset from the centre and is not capped.
					// With a maximum of 30, an offset of 0.5 gives 15 degrees and an offset of 2
					// gives 60.
					rotation = maxRotationAngle * distanceFromPlayer;

					StartCoroutine (MoveEnemyDown(speed, transform.position.y - distance));
					StartCoroutine (Rotate_Coroutine (speed, rotation));
				}
			}
		}
	}


	IEnumerator Rotate_Coroutine (float speed, float rotation)
	{
		platformMoveState = PlatformMoveState.MovingAfterJump;

		Quaternion startRotation = transform.localRotation;
		// The angle is subtracted, so a positive rotation (player right of centre) turns the
		// platform clockwise.
		Quaternion rotateAngle = Quaternion.Euler(0,0, startRotation.eulerAngles.z - rotation);
		float lerpTime = 0f;
		

		// The eased phase stops 0.1 s early, so the tilt ends near the target rather than on it.
		// At speed 0.48 it runs about 0.38 s, then the return takes 0.24 s.
		while (lerpTime < speed - 0.1f)
		{
			lerpTime += Time.deltaTime;
			float t = lerpTime/speed;
			float perc = Tweener.Interpolation(t, Tweener.EaseType.EaseOutExpo);
			Quaternion rotate = transform.localRotation;
			rotate = Quaternion.LerpUnclamped (startRotation, rotateAngle, perc);
			transform.localRotation = rotate;
			yield return null;
		}


		lerpTime = 0;
		// The return starts from the angle actually reached, not from the computed target.
		rotateAngle = transform.localRotation;
		speed *= 0.5f;


		while (lerpTime < speed)
		{
			lerpTime += Time.deltaTime;
			float perc = lerpTime / speed;
			Quaternion rotate = transform.localRotation;
			rotate = Quaternion.LerpUnclamped (rotateAngle, startRotation, perc);
			transform.localRotation = rotate;
			yield return null;
		}

		platformMoveState = PlatformMoveState.Nothing;
	}


	IEnumerator MoveEnemyDown(float time, float endPoint)
	{
		float currentLerpTime = 0f;
		Vector3 startPos =  transform.position;
		// Z is forced to 0 at the end point.
		Vector3 endPos = new Vector3(transform.position.x, endPoint, 0);


		// The eased move stops 0.3 s early and then snaps to endPos. At speed 0.2 this loop never
		// runs, so the platform jumps to the end point at once.
		while (currentLerpTime < time - 0.3f)
		{
			currentLerpTime += Time.deltaTime;
			float t = currentLerpTime/time;
			float perc = Tweener.Interpolation(t, Tweener.EaseType.EaseOutExpo);

			transform.position = Vector3.LerpUnclamped(startPos, endPos, perc);
			yield return null;
		}

		transform.position = endPos;

		currentLerpTime = 0f;
		endPos = transform.position;
		// The return to the start takes half the time and is linear.
		time = time * 0.5f;

		while (currentLerpTime < time)
		{
			currentLerpTime += Time.deltaTime;
			float perc = currentLerpTime/time;
			transform.position = Vector3.LerpUnclamped(endPos, startPos, perc);
			yield return null;
		}		
	}


	public enum PlatformMoveState
	{
		Nothing,
		MovingToEndPos,
		MovingAfterJump,
	}
}
