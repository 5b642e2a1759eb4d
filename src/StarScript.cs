/*
 * Every star listens to the pickup event and compares the reported position with its own; the
 * matching star hides its renderer and stops both particle systems.
 */
using UnityEngine;


public class StarScript : MonoBehaviour {

	public Renderer starRenderer;
	public ParticleSystem particle01;
	public ParticleSystem particle02;

	void OnEnable()
    {
		 EventManager.onPickUpStar += OnPickUpStar;
 	}

 	void OnDisable()
    {
		 EventManager.onPickUpStar -= OnPickUpStar;
 	}


 	void OnPickUpStar(Vector3 position)
 	{
 		if(transform.position == position)
 		{
		 starRenderer.enabled = false;
		 particle01.Stop();
		 particle02.Stop();
		}
 	}
}
