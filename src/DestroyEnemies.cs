/*
 * Makes a group of other objects vanish on death: Awake caches each object's Collider2D and
 * Renderer, and StartDeathAction disables both so they are neither drawn nor collide.
 */
using UnityEngine;

public class DestroyEnemies : MonoBehaviour, IEnemy {

    public GameObject[] enemies;
    Collider2D[] enemiesColliders;
    Renderer[] enemiesRenderers;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake ()
    {
        enemiesColliders = new Collider2D[enemies.Length];
        enemiesRenderers = new Renderer[enemies.Length];

        for (int i = 0; i < enemies.Length; i++)
        {
            enemiesColliders[i] = enemies[i].GetComponent<Collider2D>();
        }

        for (int i = 0; i < enemies.Length; i++)
        {
            enemiesRenderers[i] = enemies[i].GetComponent<Renderer>();
        }
    }

    public void StartDeathAction ()
    {

        for (int i = 0; i < enemies.Length; i++)
        {
            enemiesRenderers[i].enabled = false;
            enemiesColliders[i].enabled = false;
        }
    }

    public int DeathNumber ()
    {
        // Reports a death number of zero; Position is not assigned anywhere in this class.
        return 0;
    }
}
