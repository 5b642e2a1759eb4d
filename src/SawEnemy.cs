/*
 * On StartDeathAction, calls ShowRandom on every BrokenEnemies component on this object. It then
 * sweeps the saw's audio pitch down over 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class SawEnemy : MonoBehaviour, IEnemy {

    private BrokenEnemies[] brokenEnemies;
    public AudioSource audioSource;
    public int deathNum = 9;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake()
    {
        Position = transform.position;
        brokenEnemies = GetComponents<BrokenEnemies>();
    }

    public void StartDeathAction()
    {
        foreach (var brokenEnemy in brokenEnemies)
        {
            brokenEnemy.ShowRandom();
        }
        StartCoroutine(Pitch_Coroutine());
    }

    public int DeathNumber()
    {
        return deathNum;
    }

    private IEnumerator Pitch_Coroutine()
    {
        float time = 0.5f;
        float pitch = 3f;
        while (time > 0)
        {
            time -= Time.deltaTime;
            // The pitch compounds each frame rather than being recomputed from 3. At 60 fps the
            // first frame gives 0.483·3 + 1.5 ≈ 2.95, and the pitch ends near 1.5, where it is
            // left.
            pitch = time * pitch;
            pitch += 1.5f;
            audioSource.pitch = pitch;
            yield return null;
        }
    }
}
