/*
 * Hides every renderer under deathMesh in Awake. PlayAnimation shows them, moves to the player
 * and, if fallowPlayer is set, keeps following every frame. After delay seconds it sets the
 * Animator integer "Random" to a value from 1 to AnimationsCount.
 */
using UnityEngine;
using System.Collections;

public class RunOnDeathRandomAnim : MonoBehaviour, IDeath
{

    public Transform deathMesh;
    public int AnimationsCount;
    public bool fallowPlayer;
    public float delay;
    private Animator anim;
    private Renderer[] deathMeshRenderer;

    private void Awake()
    {
        anim = deathMesh.GetComponent<Animator>();
        deathMeshRenderer = deathMesh.GetComponentsInChildren<Renderer>();
        foreach (var item in deathMeshRenderer)
        {
            item.enabled = false;
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void PlayAnimation()
    {
        foreach (var item in deathMeshRenderer)
        {
            item.enabled = true;
        }
        transform.position = PlayerInfo.position;
        if (fallowPlayer)
        {
            StartCoroutine(FollowPlayer_Coroutine());
        }
        // Invoke looks Animation up by name, so the method must keep that name.
        Invoke("Animation", delay);
    }

    private void Animation()
    {
        // The upper bound is exclusive, hence the +1: AnimationsCount 3 gives 1, 2 or 3.
        int number = Random.Range(1, AnimationsCount + 1);
        anim.SetInteger("Random", number);
    }

    IEnumerator FollowPlayer_Coroutine()
    {
        while (true)
        {
            transform.position = PlayerInfo.position;
            yield return null;
        }
    }
}
