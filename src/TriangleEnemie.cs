/*
 * Triangle hazard that reports death number 2. On death it shows the shattered pieces through the
 * BrokenEnemies component on the same object.
 */
using UnityEngine;

public class TriangleEnemie : MonoBehaviour, IEnemy {

    private BrokenEnemies brokenEnemies;
    private MeshRenderer meshRenderer;
    public int deathNumber = 2;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake()
    {
        Position = transform.position;
        brokenEnemies = GetComponent<BrokenEnemies>();
    }

    public void StartDeathAction()
    {
        brokenEnemies.ShowTriangle();
    }

    public int DeathNumber()
    {
        return deathNumber;
    }
}
