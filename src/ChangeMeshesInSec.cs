/*
 * A death effect that swaps one model for another after a delay. Start hides every renderer under
 * newMesh. PlayAnimation schedules ChangeMeshes time seconds later, which moves newMesh onto this
 * object, hides the old renderers and shows the new ones.
 */
using UnityEngine;

public class ChangeMeshesInSec : MonoBehaviour, IDeath {

    public GameObject mesh;
    public GameObject newMesh;

    MeshRenderer[] meshRenderer;
    MeshRenderer[] newMeshRenderer;

    public float time = 1;

    void Start()
    {
        meshRenderer = mesh.GetComponentsInChildren<MeshRenderer>();
        newMeshRenderer = newMesh.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < newMeshRenderer.Length; i++)
        {
            newMeshRenderer[i].enabled = false;
        }
    }

    public void PlayAnimation ()
    {
        Invoke("ChangeMeshes", time);
	}

    void ChangeMeshes ()
    {
        newMesh.transform.position = transform.position;

        for (int i = 0; i < meshRenderer.Length; i++)
        {
            meshRenderer[i].enabled = false;
        }

        for (int i = 0; i < newMeshRenderer.Length; i++)
        {
            newMeshRenderer[i].enabled = true;
        }
    }
}
