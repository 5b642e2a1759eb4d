/*
 * When the win animation starts, waits time seconds, then plays the particle system and raises
 * OnPlayerIsTeleported.
 */
using UnityEngine;

public class PlayParticleTeleportScript : MonoBehaviour 
{
	public ParticleSystem myParticleSystem;
	float time = 3;

	void OnEnable()
	{
		EventManager.onStartWinAnim += OnStartWinAnim;
	}


	void OnDisable()
	{
		EventManager.onStartWinAnim -= OnStartWinAnim;
	}


	void OnStartWinAnim()
	{
		// Invoke finds the method by its name string, so renaming PlayParticle stops it being
		// called, with no compile error.
		Invoke ("PlayParticle", time);
	}


	void PlayParticle()
	{
		myParticleSystem.Play ();
		EventManager.OnPlayerIsTeleported ();
	}
}
