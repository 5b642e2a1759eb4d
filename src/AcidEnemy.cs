/*
 * An enemy that records its spawn position in Awake and, on death, passes that position to
 * EventManager.OnEnemyPosition before playing its particle system.
 */
using UnityEngine;

public class AcidEnemy : MonoBehaviour, IEnemy {

    public ParticleSystem particleSystem;

    int deathNum = 10;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake ()
    {
        Position = transform.position;
    }

    public void StartDeathAction ()
    {
        EventManager.OnEnemyPosition(Position);

        particleSystem.Play();
    }

    public int DeathNumber ()
    {
        return deathNum;
    }
}
