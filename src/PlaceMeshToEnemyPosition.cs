/*
 * A death effect that shows a hidden copy of a mesh at the last enemy position broadcast on
 * EventManager.onEnemyPosition. Awake replaces the mesh reference with its own instance and hides
 * it. PlayAnimation waits delay seconds, then Animation shows the copy, places it and can
 * randomize its yaw. The copy is destroyed with this component.
 */
using UnityEngine;

public class PlaceMeshToEnemyPosition : MonoBehaviour, IDeath {

    public GameObject mesh;

    Vector3 enemyPos;

    MeshRenderer[] meshRenderer;

    public bool randomRotation;

    public float y_Offset;

    Vector3 position;

    public bool onPlayerPlace;

    public float delay;

    void OnEnable()
    {
        EventManager.onEnemyPosition += OnEnemyPos;
    }

    void OnDisable()
    {
        EventManager.onEnemyPosition -= OnEnemyPos;
    }

    void Awake()
    {
        mesh = Instantiate(mesh);

        meshRenderer = mesh.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < meshRenderer.Length; i++)
        {
            meshRenderer[i].enabled = false;
        }
    }

    public void PlayAnimation ()
    {
        Invoke("Animation", delay);
	}

    void OnEnemyPos(Vector3 enemyPosition)
    {
        enemyPos = enemyPosition;
    }

    void RandomRotation ()
    {
        if (randomRotation)
        {
            float random = Random.Range(0f, 359f);
            mesh.transform.rotation = Quaternion.Euler(mesh.transform.eulerAngles.x, random, 
                mesh.transform.eulerAngles.z);
        }
    }

    void OnDestroy()
    {
        if (mesh != null)
        {
            Destroy(mesh);
        }
    }


    void Animation()
    {
        for (int i = 0; i < meshRenderer.Length; i++)
        {
            meshRenderer[i].enabled = true;
        }

        // The copy's current position is added to the enemy position, so its placement acts as an
        // offset. For example, an enemy at (3,2,0), the copy at (0,0.1,0) and y_Offset 0.2 give
        // (3,2.3,0).
        position = enemyPos;
        position.x += mesh.transform.position.x;
        position.y += mesh.transform.position.y;
        position.z += mesh.transform.position.z;
        position.y += y_Offset;

        if (onPlayerPlace)
        {
            // With onPlayerPlace, the computed y and z are kept but x comes from the player.
            position.x = PlayerInfo.position.x;
        }

        mesh.transform.position = position;
        RandomRotation();
    }
}
