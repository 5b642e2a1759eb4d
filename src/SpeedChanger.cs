/*
 * Stores a speed, a duration and an ease; Start tags the object Speeder and makes its 3D collider
 * a trigger.
 */
using UnityEngine;

public class SpeedChanger : MonoBehaviour
{
	[Range(0f,30f)]
	public float newSpeed;
	public float time;
	public Tweener.EaseType ease;

	void Start ()
	{
		gameObject.tag = "Speeder";
		transform.GetComponent<Collider> ().isTrigger = true;
	}
}
