/*
 * Plays a crusher death: PlayAnimation moves to the player and shows deathMesh. ExplodeOnEnemy
 * then waits until the mesh comes within offset of the enemy height reported by EventManager,
 * hides it and passes its pose and a target point to ExplosionAnimation. Whenever CrusherEnemy
 * raises onTopRotator, deathMesh is reparented to the given transform one frame later, so it moves
 * with that object.
 */
using UnityEngine;
using System.Collections;

public class CrusherDeathAnim : MonoBehaviour, IDeath
{
    public Transform explosiveMesh;
    public Transform deathMesh;
    private MeshRenderer deathMeshRenderer;
    public float offset = 0.2f;
    public float explositonPower = 2f;
    private Vector3 enemyPos;

    private ExplosionAnimation explosion;

    private void OnEnable()
    {
        EventManager.onEnemyPosition += EnemyPosition;
        CrusherEnemy.onTopRotator += LinkToEnemy;
    }

    private void OnDisable()
    {
        EventManager.onEnemyPosition -= EnemyPosition;
        CrusherEnemy.onTopRotator -= LinkToEnemy;
    }

    private void Awake()
    {
        explosion = explosiveMesh.GetComponent<ExplosionAnimation>();
        deathMeshRenderer = deathMesh.GetComponent<MeshRenderer>();
        deathMeshRenderer.enabled = false;
    }

    public void PlayAnimation()
    {
        transform.position = PlayerInfo.position;
        deathMeshRenderer.enabled = true;
        StartCoroutine(ExplodeOnEnemy());
    }

    private void EnemyPosition(Vector3 position)
    {
        enemyPos = position;
    }

    private void LinkToEnemy(Transform enemy)
    {
        StartCoroutine(Link(enemy));
    }

    IEnumerator ExplodeOnEnemy()
    {
        // Example: enemy y 0 and offset 0.2 keep waiting while the mesh is above 0.2.
        while (deathMesh.position.y - offset > enemyPos.y)
        {
            yield return null;
        }
        deathMeshRenderer.enabled = false;
        // The target lies explositonPower right of and below the enemy, with z left at 0.
        explosion.PlayAnimation(deathMesh.position, deathMesh.rotation, new Vector3(enemyPos.x + explositonPower, enemyPos.y - explositonPower));
    }

    IEnumerator Link(Transform parent)
    {
        yield return null;
        deathMesh.parent = parent;
    }
}
