/*
 * Logs the count of 2D colliders under counter whenever enabled, including in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CountObjects : MonoBehaviour {
    public GameObject counter;
    private Collider2D[] colliders;


	void OnEnable () {
        colliders = counter.GetComponentsInChildren<Collider2D>();
        print(colliders.Length);
	}
}
