/*
 * Repeatedly spawns chosenEffect at this object's position and rotation. Each copy is destroyed
 * after loopTimeLimit seconds and a fresh one is spawned, for as long as the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class loopScript : MonoBehaviour {

	public GameObject chosenEffect;
	public float loopTimeLimit = 2f;

	void Start () {
        PlayEffect();
	}

    public void PlayEffect()
    {
        StartCoroutine("EffectLoop");
    }

    IEnumerator EffectLoop()
    {
        GameObject effectPlayer = Instantiate(chosenEffect, transform.position, transform.rotation);
        yield return new WaitForSeconds(loopTimeLimit);
        Destroy(effectPlayer);
        PlayEffect();
    }
}
