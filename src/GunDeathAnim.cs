/*
 * Hides all child meshes in Awake. PlayAnimation shows them and keeps this object on the player's
 * position every frame, with no end condition.
 */
using UnityEngine;
using System.Collections;

public class GunDeathAnim : MonoBehaviour, IDeath
{
    public Transform deathMesh;
    private MeshRenderer[] meshRenderers;
    private void Awake()
    {
        // GetComponentsInChildren also returns a MeshRenderer on this object itself.
        meshRenderers = GetComponentsInChildren<MeshRenderer>();

        foreach (var mesh in meshRenderers)
        {
            mesh.enabled = false;
        }
    }

    public void PlayAnimation()
    {
        foreach (var mesh in meshRenderers)
        {
            mesh.enabled = true;
        }
        StartCoroutine(MoveCoroutine());
    }

    private IEnumerator MoveCoroutine()
    {
        while (true)
        {
            transform.position = PlayerInfo.position;
            yield return null;
        }
    }
}
