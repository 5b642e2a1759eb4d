using UnityEngine;

public class EnemyCollision : MonoBehaviour {

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Enemies"))
        {
            // Get enemy interface
            IEnemy enemyInterface = other.GetComponent<IEnemy>();
            // Pass the death number to Event
            int deathNumber = enemyInterface.DeathNumber();
            if (!PlayerInfo.death && !PlayerInfo.win)
            {
                EventManager.OnPlayerDeath(deathNumber);
                // If death number not 0, then set enemy position, which is used in local fog
                if (deathNumber != 0)
                {
                    EventManager.OnEnemyPosition(enemyInterface.Position);
                }
            }
       
            // Start enemy death action
            enemyInterface.StartDeathAction();
        }
    }
}
