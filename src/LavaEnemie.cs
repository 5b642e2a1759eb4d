/*
 * Lava hazard that reports death number 4 and takes Position in Awake. Its death action does
 * nothing.
 */
using UnityEngine;

public class LavaEnemie : MonoBehaviour, IEnemy {

    private int deathNumber = 4;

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

    public int DeathNumber()
    {
        return deathNumber;
    }
}
