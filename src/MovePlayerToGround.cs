/*
 * A death effect that lowers the player toward an enemy that died below it, using the last
 * position broadcast through EventManager.onEnemyPosition.
 */
using System.Collections;
using UnityEngine;

public class MovePlayerToGround : MonoBehaviour, IDeath {

    public Transform player;

    private Vector3 enemyPos;

    void OnEnable ()
    {
        EventManager.onEnemyPosition += OnEnemyPos;
    }

    void OnDisable()
    {
        EventManager.onEnemyPosition -= OnEnemyPos;
        StopAllCoroutines();
    }

    public void PlayAnimation ()
    {
        // This runs only when the enemy is more than half a unit below the player; the target
        // height is half a unit above the enemy.
        if (enemyPos.y < (player.position.y - 0.5f))
        {
            StartCoroutine(MoveToPosY());
        }
	}

    void OnEnemyPos (Vector3 position)
    {
        enemyPos = position;
    }


    IEnumerator MoveToPosY ()
    {
        float lerpTime = 0;
        float time = 10;

        while (lerpTime < time)
        {
            player.LerpPositionY(ref lerpTime, time, 
                player.position.y, enemyPos.y + 0.5f);

            yield return null;
        }
    }
}
