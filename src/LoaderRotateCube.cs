using System;
using UnityEngine;

public class LoaderRotateCube : MonoBehaviour
{
	public float speed = -5f;

	void Update()
	{
		float ms = speed * Time.deltaTime;
		transform.Rotate(new Vector3(0, 0, (float)Math.Round(ms, 3)));
	}
}
