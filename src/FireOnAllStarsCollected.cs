/*
 * Component with empty lifecycle methods; it raises no event and holds no state.
 */
using UnityEngine;

public class FireOnAllStarsCollected : MonoBehaviour
{
	void Awake(){

	}
	
	void Start () {
	

	}

	void Update () {
	}
}
