/*
 * Its Awake, Start and Update bodies are empty, so it changes nothing.
 */
using UnityEngine;

public class ColorizeFPS : MonoBehaviour {

	void Awake () {
		
	}
	
	void Start () {
		
	}
	void Update () {
		
	}
}
