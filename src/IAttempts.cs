/*
 * Declares a MonoBehaviour whose Awake, Start and Update methods are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAttempts : MonoBehaviour {

    void Awake()
    {
    }

    void Start () {

    }
	
	void Update () {
        
    }
}
