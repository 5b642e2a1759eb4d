/*
 * Detects the player touching deadly ground pieces by testing bounds overlap in code rather than
 * through physics callbacks. It sorts the colliders under GroundColliders by x and keeps a fixed
 * 0.9-unit box centered on this object. It tracks a current piece and a next piece by index. Each
 * Update recenters the box and steps both indices forward once the box is fully past the current
 * piece. It then tests the next piece, and also the current one while the player is falling out.
 * An overlap while the player is neither dead nor winning starts the piece's death action and
 * raises the enemy-position and player-death events.
 */
using UnityEngine;

public class PlatformCollision : MonoBehaviour 
{
    Transform groundColliders;
    Collider2D[] allColliders;
    Bounds playerBounds;
    Bounds currentGround;
    Bounds nextGround;
    int currentGroundIndex = 0;
    int nextGroundIndex = 1;

	float boundSize = 0.9f;

    void Awake ()
    {
        groundColliders = GameObject.FindWithTag("GroundColliders").transform;
        allColliders = groundColliders.GetComponentsInChildren<Collider2D>();
        // Sort colliders by transform
        allColliders.Sort((x, y) => x.transform.position.x.CompareTo(y.transform.position.x)); // sorts numbers    
        // Initial state 
        currentGround = allColliders[0].bounds;
        // Reading index 1 here requires at least two ground colliders.
        nextGround = allColliders[1].bounds;
        playerBounds = transform.GetComponent<Collider2D>().bounds;
    }

    void Start ()
    {
		// Replaces the collider's size with a fixed 0.9 cube; MoveBounds overwrites the center
		// every frame.
		playerBounds.size = new Vector3 (boundSize, boundSize, boundSize);

        // Find the initial platform that player is on
        for (int i = 0; i < allColliders.Length - 1; i++)
        {
            if (playerBounds.center.x >= allColliders[i].bounds.max.x)
            {
                currentGroundIndex++;
            }
        }
        // Min keeps the next index in range when the player starts on the last piece, in which
        // case current and next are the same piece.
        nextGroundIndex = Mathf.Min(currentGroundIndex + 1, allColliders.Length - 1);
        currentGround = allColliders[currentGroundIndex].bounds;
        nextGround = allColliders[nextGroundIndex].bounds;
	}
     
	void Update ()
	{
		MoveBounds();

        if (playerBounds.min.x > currentGround.max.x)
        {
            // Advances only while another piece exists beyond next. With 5 pieces, a next index of
            // 3 moves to 4, but once next is 4 both indices stay fixed.
            if (nextGroundIndex <= (allColliders.Length - 2))
            {
                currentGroundIndex++;
                nextGroundIndex = currentGroundIndex + 1;
                currentGround = allColliders[currentGroundIndex].bounds;
                nextGround = allColliders[nextGroundIndex].bounds;
            }
        }
        
        // Check if this ground intersects with player collider
        ObjectIntersection(nextGround, allColliders[nextGroundIndex]);
        // If player is falling down check if it's collider ntersects current ground
        if (PlayerMove.fallingOut)
        {
          ObjectIntersection(currentGround, allColliders[currentGroundIndex]);
        }
	}

    void MoveBounds()
    {
        // Only the center moves; the 0.9 size set in Start is kept.
        playerBounds.center = transform.position;
    }

    void ObjectIntersection (Bounds ground, Collider2D enemyCollider)
    {
        if (ground.Intersects(playerBounds))
        {
            if(!PlayerInfo.death && !PlayerInfo.win)
            {
                // Every ground collider tested here must carry an IEnemy component.
                IEnemy enemyInterface = enemyCollider.GetComponent<IEnemy>();
                enemyInterface.StartDeathAction();
                // Set enemy position for funtionality that require the enemy position
                EventManager.OnEnemyPosition(enemyInterface.Position);
                EventManager.OnPlayerDeath(enemyInterface.DeathNumber());
            }
        }
    }
    /// <summary>
    /// Draws the current piece's top edge in blue and the next piece's top edge in red, each raised
    /// 0.2 units, as scene-view lines.
    /// </summary>
    void DebugShowCurrentGround ()
    {
        // Debugging the current ground
        Vector3 boundMin = new Vector3(currentGround.min.x, currentGround.max.y, 0.1f);
        Vector3 boundMax = new Vector3(currentGround.max.x, currentGround.max.y, 0.1f);
        Debug.DrawLine(boundMin + Vector3.up * 0.2f, boundMax + Vector3.up * 0.2f, Color.blue);
        // Debugging the next ground
        Vector3 boundNextMin = new Vector3(nextGround.min.x, nextGround.max.y, 0.1f);
        Vector3 boundNextMax = new Vector3(nextGround.max.x, nextGround.max.y, 0.1f);
        Debug.DrawLine(boundNextMin + Vector3.up * 0.2f, boundNextMax + Vector3.up * 0.2f, Color.red);
    }
}
