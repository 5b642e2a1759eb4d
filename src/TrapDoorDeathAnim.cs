/*
 * Hides child meshes in Awake and shows them on PlayAnimation. Each onEnemyPosition event gives
 * the mesh a random rotation and places it at the enemy position, with x 0.6 left of the player.
 * The spear goes to the same point, and the mesh is parented to it. The spear is then eased up by
 * spearEndPosition over spearSpeed seconds, with a new coroutine per event.
 */
using UnityEngine;
using System.Collections;

public class TrapDoorDeathAnim : MonoBehaviour, IDeath
{
    public Transform mesh;
    public Transform spear;
    private MeshRenderer[] meshRenderers;

    public float spearSpeed = 0.5f;
    public float spearEndPosition = 2;
    public Tweener.EaseType ease = Tweener.EaseType.EaseOutBounce;
    public int randomRotation = 30;

    private void OnEnable()
    {
        EventManager.onEnemyPosition += EnemyPos;
    }

    private void OnDisable()
    {
        EventManager.onEnemyPosition -= EnemyPos;
    }

    private void Awake()
    {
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
    }

    private void EnemyPos(Vector3 pos)
    {
        float x = Random.Range(randomRotation, -randomRotation);
        float y = Random.Range(randomRotation, -randomRotation);
        float z = Random.Range(randomRotation, -randomRotation);
        mesh.SetRotation(x, y, z);
        mesh.position = pos;
        mesh.SetPositionX(PlayerInfo.position.x - .6f);
        spear.position = pos;
        StartCoroutine(MoveSpearsUP_Coroutine());
    }

    IEnumerator MoveSpearsUP_Coroutine()
    {
        // Parenting first makes the mesh rise with the spear.
        mesh.parent = spear;
        float lerpTime = 0;
        float startPos = spear.position.y;
        // Example: startPos 1 and spearEndPosition 2 give an end height of 3.
        float endPos = startPos + spearEndPosition;

        // The loop ends only once LerpPositionY has advanced lerpTime, passed by ref, to
        // spearSpeed.
        while (lerpTime < spearSpeed)
        {
            spear.LerpPositionY(ref lerpTime, spearSpeed, startPos, endPos, ease);
            yield return null;
        }
    }
}
