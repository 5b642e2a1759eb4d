/*
 * Each big-jump event spins the object once around Z, over half a second and with the ease chosen
 * in easeRotate. Awake stores the starting Euler angles and quaternion before any jump. OnJump
 * starts the Euler-based coroutine, which writes transform.eulerAngles every frame. The quaternion
 * coroutine keeps its own start and target values.
 */
using UnityEngine;
using System.Collections;

public class BigJumpRotation : MonoBehaviour 
{
	Quaternion startRotation;
	public Tweener.EaseType easeRotate;
	Quaternion rotation360;
	Vector3 startVectorRotation;
	Vector3 rotation360Vector;


	void OnEnable()
	{
		EventManager.onPlayerBigJump += OnJump;
	}


	void OnDisable()
	{
		EventManager.onPlayerBigJump -= OnJump;
	}


	void Awake ()
	{
		startRotation = transform.localRotation;
		rotation360 = Quaternion.Euler(new Vector3(0, 0, startRotation.eulerAngles.z + 180));

		startVectorRotation = transform.eulerAngles;
		// The target is 360 degrees below the start, so the Euler lerp passes through every angle
		// on the way. A quaternion target a full turn away would equal the start and give no
		// visible spin.
		rotation360Vector = new Vector3(0 ,0, startVectorRotation.z - 360);
	}


	void OnJump()
	{
		StartCoroutine(Rotate360Vector_Coroutine(0.5f));
	}


	IEnumerator Rotate360_Coroutine(float time)
	{
		float lerpTime = 0;

		while(lerpTime < time)
		{
			lerpTime += Time.deltaTime;
			float perc = lerpTime/time;
			perc = Tweener.Interpolation(perc, easeRotate);
			Quaternion rotate = transform.localRotation;
			rotate = Quaternion.LerpUnclamped(startRotation, rotation360, perc);
			transform.localRotation = rotate;
			yield return null;
		}
	}


	IEnumerator Rotate360Vector_Coroutine(float time)
	{
		float lerpTime = 0;

		while(lerpTime < time)
		{
			lerpTime += Time.deltaTime;
			// The last frame can push lerpTime past time, so perc can go above 1 before easing.
			// LerpUnclamped does not clip the result, so the final angle can overshoot slightly.
			float perc = lerpTime/time;
			perc = Tweener.Interpolation(perc, easeRotate);
			Vector3 rotate = transform.eulerAngles;
			rotate = Vector3.LerpUnclamped(startVectorRotation, rotation360Vector, perc);
			transform.eulerAngles = rotate;
			yield return null;
		}
	}
}
