/*
 * Platform hazard that reports death number 7 and has no death action.
 */
using UnityEngine;

public class PlatformEnemy : MonoBehaviour, IEnemy {

    public Vector3 Position
    {
        get;
        set;
    }

    private bool noBloods;
    public int deathNumber = 7;

    void Awake()
    {
        Collider2D col = GetComponent<Collider2D>();
        // Position is 0.2 units left of the collider's left edge, at its top edge, with z set to
        // 0.
        Position = new Vector3(col.bounds.min.x - 0.2f, col.bounds.max.y, 0);
    }

    public void StartDeathAction()
    {

    }

    public int DeathNumber()
    {
        return deathNumber;
    }
}
