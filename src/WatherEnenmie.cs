/*
 * Water hazard that reports death number 5. Its death action calls Debug.Break, which pauses play
 * in the editor.
 */
using UnityEngine;

public class WatherEnenmie : MonoBehaviour, IEnemy {

    public Vector3 Position
    {
        get;
        set;
    }
    private int deathNumber = 5;

    void Awake()
    {
        Position = transform.position;
    }

    public void StartDeathAction()
    {
        Debug.Break();
    }

    public int DeathNumber()
    {
        return deathNumber;
    }
}
