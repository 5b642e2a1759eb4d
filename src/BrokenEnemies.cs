using UnityEngine;

public class BrokenEnemies : MonoBehaviour {

    public GameObject enemyMesh;
    public Mesh[] brokens; // broken mesh to show
    MeshFilter meshfilter;

    void Awake()
    {
        if (enemyMesh == null)
        {
            enemyMesh = gameObject;
        }

        meshfilter = enemyMesh.GetComponent<MeshFilter>();
    }

    /// <summary>
    /// Show random mesh from broken list
    /// </summary>
    public void ShowRandom ()
    {
        if (brokens != null)
        {
            int random = Random.Range(0, brokens.Length);
            meshfilter.mesh = brokens[random];
        }
    }

    /// <summary>
    /// Show mesh according to player position
    /// </summary>
    public void ShowTriangle()
    {
        if (brokens != null)
        {
            if (PlayerInfo.position.x + 0.5f > transform.position.x)
            {
                meshfilter.mesh = brokens[1];
            }
            else
            {
                meshfilter.mesh = brokens[0];
            }
        }

    }
}
