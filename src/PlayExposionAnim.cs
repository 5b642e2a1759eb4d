/*
 * Keeps a private, inactive copy of the explosion prefab and destroys it when this object is
 * destroyed.
 */
using UnityEngine;

public class PlayExposionAnim : MonoBehaviour {

    public GameObject explosiveMesh;

    MeshRenderer[] explosiveMeshRenderers;

    void Awake ()
    {
        explosiveMesh = Instantiate(explosiveMesh);

        explosiveMesh.SetActive(false);
    }

    void OnDestroy()
    {
        Destroy(explosiveMesh);
    }
}
