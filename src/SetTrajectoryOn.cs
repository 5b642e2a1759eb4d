/*
 * Switches every 2D collider on this object and its children on or off together, starting from the
 * Inspector flag in Awake.
 */
using UnityEngine;

public class SetTrajectoryOn : MonoBehaviour {

	public bool setTrajectoryOn;
	private Collider2D[] colliders;

	void Awake()
	{
		// Colliders are gathered once, so colliders added later are not switched by Set.
		colliders = GetComponentsInChildren<Collider2D> ();
		Set (setTrajectoryOn);
	}

	public void Set(bool trajectoryOn)
	{
		if (trajectoryOn) 
		{
			foreach (var i in colliders) 
			{
				i.enabled = true;
			}
		} 
		else
		{
			foreach (var i in colliders) 
			{
				i.enabled = false;
			}
		}
	}
}
