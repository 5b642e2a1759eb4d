/*
 * Spins the object about z by speed degrees per second, rounding each frame's angle to three
 * decimals.
 */
using System;
using UnityEngine;

public class LoaderRotateCube : MonoBehaviour
{
	public float speed = -5f;

	void Update()
	{
		float angle = speed * Time.deltaTime;
		transform.Rotate(new Vector3(0, 0, (float)Math.Round(angle, 3)));
	}
}
