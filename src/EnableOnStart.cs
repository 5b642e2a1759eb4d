/*
 * Activates every GameObject listed in enableOnStart during Awake.
 */
using UnityEngine;

public class EnableOnStart : MonoBehaviour {

    public GameObject[] enableOnStart;

	void Awake () {
        for (int i = 0; i < enableOnStart.Length; i++)
        {
            enableOnStart[i].SetActive(true);
        }
	}
}
