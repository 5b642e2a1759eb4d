/*
 * A death effect that, delay seconds after PlayAnimation, moves a private copy of the particle
 * prefab onto this object, parents it here and plays it; the copy is destroyed with this
 * component.
 */
using UnityEngine;

public class PlayOneParticle : MonoBehaviour, IDeath {

    public Transform particle;

    ParticleSystem _particleSystem;

    public float delay;

    void Awake()
    {
        particle = Instantiate(particle);

        _particleSystem = particle.GetComponent<ParticleSystem>();
    }

    public void PlayAnimation ()
    {
        Invoke("PlayParticle", delay);
	}

    void PlayParticle ()
    {
        particle.position = transform.position;

        particle.parent = transform;
        _particleSystem.Play();
    }

    void OnDestroy ()
    {
        if (particle != null)
        {
            Destroy(particle.gameObject);
        }
    }
}
