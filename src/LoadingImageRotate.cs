/*
 * Spins the object clockwise around Z at speed degrees per second.
 */
using UnityEngine;

public class LoadingImageRotate : MonoBehaviour {

    public float speed = 250f;

	private void Update () {
        this.transform.Rotate(0, 0, -speed * Time.deltaTime);
	}
}
