/*
 * Stops every ParticleSystem on this object and its children in Start, so systems set to play on
 * awake end up stopped.
 */
using UnityEngine;

public class TMPSSS : MonoBehaviour {

    private void OnEnable ()
    {
    }



    private void Start()
    {
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < systems.Length; i++)
        {
            systems[i].Stop();
        }
    }

    private void Update()
    {
       
    }
}
