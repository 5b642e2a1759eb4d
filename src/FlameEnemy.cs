/*
 * Records its spawn position in Awake and reports a configurable death number; its death action
 * does nothing.
 */
using UnityEngine;

public class FlameEnemy : MonoBehaviour, IEnemy {

    public int deathNumber = 11;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake()
    {
        Position = transform.position;
    }


    public void StartDeathAction ()
    {
        
    }

    public int DeathNumber ()
    {
        return deathNumber;
    }
    
}
