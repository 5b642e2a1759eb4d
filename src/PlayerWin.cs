/*
 * On a win event, turns off the player's collider and both collision components; on a teleport
 * event, hides the player's mesh renderers.
 */
using UnityEngine;

public class PlayerWin : MonoBehaviour {
    Collider2D playerCollider;
    EnemyCollision enemyCollision;
    PlatformCollision platformCollision;
    MeshRenderer[] meshRenderer;

    void Awake()
    {
        playerCollider = GetComponent<Collider2D>();
        enemyCollision = GetComponent<EnemyCollision>();
        platformCollision = GetComponent<PlatformCollision>();
        // GetComponentsInChildren also returns a MeshRenderer on this object itself, so HidePlayer
        // hides that one too.
        meshRenderer = GetComponentsInChildren<MeshRenderer>();
    }
    void OnEnable()
    {
        EventManager.onPlayerWin += OnPlayerWin;
        EventManager.onPlayerIsTeleported += HidePlayer;
    }
    void OnDisable()
    {
        EventManager.onPlayerWin -= OnPlayerWin;
        EventManager.onPlayerIsTeleported -= HidePlayer;
    }
    void OnPlayerWin(OnWin onWin)
    {
        playerCollider.enabled = false;
        enemyCollision.enabled = false;
        platformCollision.enabled = false;
    }
    void HidePlayer()
    {
        foreach (MeshRenderer item in meshRenderer)
        {
            item.enabled = false;
        }
    }
}
