/*
 * Strikes a hammer onto this object's position, then slowly lifts it back. The death collider
 * stays solid until StartDeathAction makes it a trigger. The strike eases over `time` and the
 * return runs linearly over ten times as long; for example, 0.5 s gives a 0.5 s strike and a 5 s
 * return.
 */
using UnityEngine;
using System.Collections;

public class HammerEnemy : MonoBehaviour, IEnemy {

    private int deathNumber = 0;
    public Transform hammer;
    public Collider2D deathTrigger;
    public Tweener.EaseType ease;
    public float time = 0.5f;
    
    public Vector3 Position
    {
        get;
        set;
    }

    void Awake()
    {
        Position = transform.position;
    }

    void Start()
    {
        deathTrigger.isTrigger = false;
    }

    public void StartDeathAction()
    {
        deathTrigger.isTrigger = true;
        StartCoroutine(MoveHammer_Coroutine(time));
    }

    public int DeathNumber()
    {
        return deathNumber;
    }

    private IEnumerator MoveHammer_Coroutine(float time)
    {
        float currentLerpTime = 0;
        Vector3 startPos = hammer.position;
        while (currentLerpTime < time)
        {
            currentLerpTime += Time.deltaTime;
            float t = currentLerpTime / time;
            float perc = Tweener.Interpolation(t, ease);
            // t can pass 1 on the last frame, but Vector3.Lerp clamps it, and the line after the
            // loop snaps the hammer exactly.
            hammer.position = Vector3.Lerp(startPos, transform.position, perc);
            yield return null;
        }
        hammer.position = transform.position;
        currentLerpTime = 0;
        while (currentLerpTime < time * 10)
        {
            currentLerpTime += Time.deltaTime;
            float t = currentLerpTime / (time * 10);
            float perc = Tweener.Interpolation(t, Tweener.EaseType.Linear);
            hammer.position = Vector3.Lerp(transform.position, startPos, perc);
            yield return null;
        }
    }
}
