/*
 * Makes the camera follow the player horizontally and ease its height toward the top of the ground
 * piece under the player. Ground pieces are the 2D colliders under the object tagged
 * GroundColliders, sorted by x. Start finds the player's first piece, Update advances the index as
 * the player passes each piece's right edge, and LateUpdate reads that piece's top as the height
 * target. Following begins only once the player is past its start x plus the PlayerMove offset.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
    
	Transform groundColliders;
	Collider2D[] allcolliders;
	Transform player;

	Vector3 playerPosition;
	Vector3 playerStartPosition;

	Collider2D currentPlatform;
	int currentPlatformIndex;

	public float smooting = 1.5f;

	void Awake () 
    {

        groundColliders = GameObject.FindWithTag("GroundColliders").transform;
        player = GameObject.FindWithTag("Player").transform;

        float playerXpos = player.GetComponent<PlayerMove>().playerStartPos;
        playerStartPosition = player.position;
        playerStartPosition.x += playerXpos;
    }
	void Start()
	{
        allcolliders = groundColliders.GetComponentsInChildren<Collider2D>();
        // Sort colliders by transform
        allcolliders.Sort((x, y) => x.transform.position.x.CompareTo(y.transform.position.x)); // sorts numbers    

        currentPlatform = allcolliders[0];
        // Get bounds of the player 
        Bounds playerBounds = player.GetComponent<Collider2D>().bounds;
        // Find the initial platform that player is on
        for (int i = 0; i < allcolliders.Length - 1; i++)
        {
            // Counts the pieces whose right edge is left of the player's center, skipping the last
            // piece so the index stays in range. With a center at x 7 and right edges 5, 10 and
            // 15, the index is 1.
            if (playerBounds.center.x >= allcolliders[i].bounds.max.x)
            {
                currentPlatformIndex++;
            }
        }
        currentPlatform = allcolliders[currentPlatformIndex];
    }
    void Update ()
    {
        CurrentPlatform();
    }
	void LateUpdate () 
    {
        if (player.position.x >= playerStartPosition.x)
        {
            Vector3 pos = transform.position;
            pos.x = player.position.x;
            // Each frame the camera moves a fraction of the remaining gap, about 1.5 * 0.016 ≈
            // 2.4% at 60 fps, so it eases in exponentially rather than arriving at a fixed time.
            pos.y = Mathf.Lerp(transform.position.y, CameraPositionY(), smooting * Time.deltaTime);
            transform.position = pos;
        }
	}
    void CurrentPlatform ()
    {
        if (player.transform.position.x > currentPlatform.bounds.max.x)
        {
            // Holds the index at the last piece, so a player running past the end keeps that piece
            // as the height target.
            if (currentPlatformIndex >= allcolliders.Length - 1)
            {
                currentPlatformIndex = allcolliders.Length - 1;
            }
            else
            {
                currentPlatformIndex++;
            }
            currentPlatform = allcolliders[currentPlatformIndex];
        }
    }
    /// <summary>
    /// Compute the Y postition of the camera from the top of the current platform.
    /// </summary>
	float CameraPositionY ()
	{
		return currentPlatform.bounds.max.y;
	}
}
