using UnityEngine;

public class PlayerWin : MonoBehaviour {
    Collider2D colliderr;
    EnemyCollision enemyCollistion;
    PlatformCollision platformCollision;
    MeshRenderer[] meshRenderer;

    void Awake()
    {
        colliderr = GetComponent<Collider2D>();
        enemyCollistion = GetComponent<EnemyCollision>();
        platformCollision = GetComponent<PlatformCollision>();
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
        colliderr.enabled = false;
        enemyCollistion.enabled = false;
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
