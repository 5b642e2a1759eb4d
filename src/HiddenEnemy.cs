/*
 * Reveals a set of hidden enemies one after another. Awake wraps each GameObject in an H_Enemy,
 * collecting its collider, child renderers and child IMoveableEnemy, then hides them all.
 * StartDeathAction shows them in array order, `time` seconds apart; for example, 3 enemies with
 * time 0.2 appear at 0, 0.2 and 0.4 s.
 */
using UnityEngine;
using System.Collections;

public class HiddenEnemy : MonoBehaviour, IEnemy {

    public GameObject[] enemies;
    public float time;
    private H_Enemy[] allEnemies;
    private WaitForSeconds _WaitForSecond;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake()
    {
        Position = transform.position;
        allEnemies = new H_Enemy[enemies.Length];
        for (int i = 0; i < enemies.Length; i++)
        {
            H_Enemy enemy = new H_Enemy()
            {
                enemyCollider = enemies[i].GetComponent<Collider2D>(),
                enemyMeshRenderer = enemies[i].GetComponentsInChildren<MeshRenderer>(),
                movingEnemy = enemies[i].GetComponentInChildren<IMoveableEnemy>()
            };
            allEnemies[i] = enemy;
        }
        // Created once and reused for every step.
        _WaitForSecond = new WaitForSeconds(time);
        for (int i = 0;i < allEnemies.Length;i++)
        {
            allEnemies[i].Hide();
        }
    }

    public void StartDeathAction()
    {
        StartCoroutine(ShowEnemies_Coroutine());
    }

    public int DeathNumber()
    {
        return 0;
    }
    
    private IEnumerator ShowEnemies_Coroutine()
    {

        for (int i = 0;i< allEnemies.Length;i++)
        {
            allEnemies[i].Show();
            yield return _WaitForSecond;
        }
    }
}
