/*
 * Hides the player and turns off its collider, collision components and projector when a death
 * event arrives with a non-zero number. A reload-time event schedules an ad event followed by a
 * level reload. Both handlers are subscribed to the static EventManager events only while the
 * component is enabled.
 */
using UnityEngine;

public class PlayerDeath : MonoBehaviour {

    public GameObject mesh;
    public Projector projector;
    Collider2D playerCollider;
    Renderer[] meshRenderer;

    EnemyCollision enemyCollision;
    PlatformCollision platformCollision;

    void Awake()
    {
        playerCollider = GetComponent<Collider2D>();
        // Collects renderers from the separate mesh object and its children, so the hide loop
        // covers the whole visible model.
        meshRenderer = mesh.GetComponentsInChildren<Renderer>();
        enemyCollision = GetComponent<EnemyCollision>();
        platformCollision = GetComponent<PlatformCollision>();
    }
    void OnEnable()
    {
        EventManager.onPlayerDeath += OnPlayerDeath;
        EventManager.onReloadAfterSec += ChangeReloadTime;
    }
    void OnDisable()
    {
        EventManager.onPlayerDeath -= OnPlayerDeath;
        EventManager.onReloadAfterSec -= ChangeReloadTime;
    }
    void OnPlayerDeath(int number)
    {
        if(number != 0)//if fell out of platform number = 0. It has own coroutine
        {
            foreach (var item in meshRenderer)
            {
                item.enabled = false;
            }
            playerCollider.enabled = false;
            enemyCollision.enabled = false;
            platformCollision.enabled = false;
            projector.enabled = false;
        }
    }

    void ReloadLevel()
    {
        EventManager.OnLevelReload(DeathCounter.quickReload);
    }
    void FireVideAds()
    {
        EventManager.OnFireVideoAd(true);
    }
    /// <summary>
    /// Clamps the delay to at least 0.15 so the ad always fires 0.15 s before the reload and never
    /// at a negative time: time 4 fires the ad at 3.85 and reloads at 4, while time 0.1 becomes
    /// 0.15 and fires the ad at once. Invoke finds methods by name, so renaming FireVideAds or
    /// ReloadLevel breaks these calls.
    /// </summary>
    void ChangeReloadTime(float time)
    {
        float delayFromVideoToDeath = 0.15f;
        if(time < delayFromVideoToDeath)
        {
            time = delayFromVideoToDeath;
        }
        Invoke("FireVideAds", time-delayFromVideoToDeath);
        Invoke("ReloadLevel", time);
    }
}
