/*
 * Plays a laser death with two coroutines. Blink_Coroutine turns on the projector and alternates
 * the skeleton and player renderers three times, requesting a white screen fade after each
 * skeleton phase. It then hides both and fades a sprite from opaque to clear over one second.
 * Move_Coroutine follows the player while the enemy x is greater than the player x, shakes for
 * half a second with shrinking strength, then rises for one second.
 */
using UnityEngine;
using System.Collections;

public class LaserDeathAnim : MonoBehaviour, IDeath
{
    public MeshRenderer _player;
    public MeshRenderer _sceleton;
    public MeshRenderer _fadeOutSprite;
    public Projector _projector;
    private Vector3 enemyPos;

    private void OnEnable()
    {
        EventManager.onEnemyPosition += OnEnemyPos;
    }

    private void OnDisable()
    {
        EventManager.onEnemyPosition -= OnEnemyPos;
    }

    private void Start()
    {
        _player.enabled = false;
        _sceleton.enabled = false;
        _fadeOutSprite.enabled = false;
        _projector.enabled = false;
    }

    public void PlayAnimation()
    {
        transform.position = PlayerInfo.position;
        StartCoroutine(Move_Coroutine());
        StartCoroutine(Blink_Coroutine());
    }

    private void OnEnemyPos(Vector3 position)
    {
        enemyPos = position;
    }

    private IEnumerator Blink_Coroutine()
    {
        int blinkCount = 9;
        float time = 0.8f;
        // 0.8 / 9 ≈ 0.089 s per phase; blinkCount / 3 gives 3 cycles, about 0.53 s of blinking
        // plus one extra frame per cycle.
        float blinkTime = time / blinkCount;
        _projector.enabled = true;

        for (int i = 0; i < blinkCount / 3; i++)
        {
            _sceleton.enabled = true;
            _player.enabled = false;
            while (blinkTime > 0)
            {
                blinkTime -= Time.deltaTime;
                yield return null;
            }

            EventManager.OnFadeImage(false, 0.15f, Color.white, 0.2f);

            _sceleton.enabled = false;
            _player.enabled = true;

            blinkTime = time / blinkCount;
            while (blinkTime > 0)
            {
                blinkTime -= Time.deltaTime;
                yield return null;
            }

            // Reset so the next cycle's skeleton phase gets the full length again.
            blinkTime = time / blinkCount;
            yield return null;
        }

        time = 1;
        float lerpTime = 0;
        float alpha = 0;
        _sceleton.enabled = false;
        _player.enabled = false;
        _fadeOutSprite.enabled = true;
        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;
            float perc = lerpTime / time;
            alpha = Mathf.Lerp(1, 0, perc);
            Color color = Color.white;
            color.a = alpha;
            // Alpha falls linearly from 1 to 0, for example 0.5 halfway through.
            _fadeOutSprite.material.SetColor("_Color", color);
            yield return null;
        }
        yield return null;
    }

    public IEnumerator Move_Coroutine()
    {
        // enemyPos is zero until the event arrives, so in that case the loop ends at once for any
        // player x of zero or more.
        while (enemyPos.x > PlayerInfo.position.x)
        {
            transform.position = PlayerInfo.position;
            yield return null;
        }
        float time = .5f;
        float amount = 2.666f;
        Vector3 currentPos = transform.position;
        while (time > 0)
        {
            time -= Time.deltaTime;
            Vector3 pos = currentPos;
            // The shake strength is time * 2.666: about 1.33 units at the start, falling to zero.
            // Restoring x limits the shake to y and z.
            pos += Random.insideUnitSphere * time * amount;
            pos.x = currentPos.x;
            transform.position = pos;
            yield return null;
        }
        time = 1;
        while (time > 0)
        {
            time -= Time.deltaTime;
            Vector3 pos = transform.position;
            // Rising 1.3 units a second for one second lifts the object about 1.3 units.
            pos.y += Time.deltaTime * 1.3f;
            transform.position = pos;
            yield return null;
        }
    }
}
