/*
 * Records its spawn position in Awake and reports a death number defaulting to 5; StartDeathAction
 * is empty.
 */
using UnityEngine;

public class GilotinaEnemy : MonoBehaviour, IEnemy {

    public int deathNumber = 5;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake()
    {
        Position = transform.position;
    }

    public void StartDeathAction()
    {
        
    }

    public int DeathNumber ()
    {
        return deathNumber;
    }


}
