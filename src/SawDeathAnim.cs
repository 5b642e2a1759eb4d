/*
 * Keeps both saw meshes inactive until PlayAnimation, which activates them and moves this object
 * to the player's position.
 */
using UnityEngine;

public class SawDeathAnim : MonoBehaviour, IDeath
{

    public GameObject sawMesh01;
    public GameObject sawMesh02;

    private void Awake()
    {
        sawMesh01.SetActive(false);
        sawMesh02.SetActive(false);
    }

    public void PlayAnimation()
    {
        sawMesh01.SetActive(true);
        sawMesh02.SetActive(true);
        transform.position = PlayerInfo.position;
    }
}
