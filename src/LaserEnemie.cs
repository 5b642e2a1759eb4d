/*
 * Shakes each laser particle for 0.15 s with a random offset that shrinks as the time runs out.
 * The x coordinate is held fixed, and every particle is restored to its start position afterwards.
 */
using UnityEngine;
using System.Collections;

public class LaserEnemie : MonoBehaviour, IEnemy {

    public Transform[] laserParticles;
    public int deathNumber = 3;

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
        StartCoroutine(ShakeLaser_Coroutine());
    }

    public int DeathNumber()
    {
        return deathNumber;
    }

    private IEnumerator ShakeLaser_Coroutine()
    {
        float time = 0.15f;
        float amount = 0.15f;
        Vector3[] startPositions = new Vector3[laserParticles.Length];
        for (int i = 0; i < laserParticles.Length; i++)
        {
            startPositions[i] = laserParticles[i].position;
        }
        while (time > 0)
        {
            time -= Time.deltaTime;
            for (int i = 0; i < laserParticles.Length; i++)
            {
                // The offset is scaled by the remaining time and by amount; with 0.1 s left, it is
                // at most 0.015 units.
                Vector3 pos = UnityEngine.Random.insideUnitSphere * time;
                pos *= amount;
                pos += startPositions[i];
                pos.x = startPositions[i].x;
                laserParticles[i].position = pos;
            }
            yield return null;
        }
        for (int i = 0; i < laserParticles.Length; i++)
        {
            laserParticles[i].position = startPositions[i];
        }
    }

}
