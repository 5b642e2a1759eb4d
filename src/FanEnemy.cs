/*
 * An enemy that shows an intact fan until death, then swaps in a destroyed version; Awake
 * activates fanObject, deactivates destroyedFanGO and hides this object's own MeshRenderer.
 */
using UnityEngine;

public class FanEnemy : MonoBehaviour, IEnemy {

    public GameObject fanObject;
    public GameObject destroyedFanGO;

    public int deathNum = 8;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake ()
    {
        Position = transform.position;
        if (!fanObject.activeSelf)
        {
            fanObject.SetActive(true);
        }
        destroyedFanGO.SetActive(false);

        GetComponent<MeshRenderer>().enabled = false;
    }

    public void StartDeathAction ()
    {
        fanObject.SetActive(false);
        destroyedFanGO.SetActive(true);
    }

    public int DeathNumber ()
    {
        return deathNum;
    }
}
