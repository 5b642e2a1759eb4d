/*
 * A death effect that lays one of three blood meshes at a dead enemy, chosen by a width taken from
 * the broadcast position. Awake instantiates copies of the three prefabs and hides them.
 * OnEnemyPos stores the position and width, and PlayAnimation shows and places the matching copy.
 * The copies are destroyed with this component.
 */
using UnityEngine;

public class PlaceMeshesToPlatfromPosition : MonoBehaviour, IDeath {

    public Transform oneGridBlood;
    public Transform twoGridBlood;
    public Transform threeGridBlood;

    Renderer oneGridBloodRenderer;
    Renderer twoGridBloodRenderer;
    Renderer threeGridBloodRenderer;

    Vector3 position;

    float size;

    void OnEnable()
    {
        EventManager.onEnemyPosition += OnEnemyPos;
    }

    void OnDisable()
    {
        EventManager.onEnemyPosition -= OnEnemyPos;
    }

    void Awake ()
    {
        oneGridBlood = Instantiate(oneGridBlood);
        twoGridBlood = Instantiate(twoGridBlood);
        threeGridBlood = Instantiate(threeGridBlood);

        oneGridBloodRenderer = oneGridBlood.GetComponent<Renderer>();
        twoGridBloodRenderer = twoGridBlood.GetComponent<Renderer>();
        threeGridBloodRenderer = threeGridBlood.GetComponent<Renderer>();

        oneGridBloodRenderer.enabled = false;
        twoGridBloodRenderer.enabled = false;
        threeGridBloodRenderer.enabled = false;
    }

    void OnEnemyPos(Vector3 enemyPosition)
    {
        position = new Vector3(enemyPosition.x, enemyPosition.y);
        // The z value here is not a depth: size is z minus x, and the stored position keeps only x
        // and y, so its z becomes 0.
        size = enemyPosition.z - enemyPosition.x;
    }

    public void PlayAnimation ()
    {
        // A size up to 1 picks the one-grid mesh, above 1 up to 2 the two-grid mesh, and anything
        // larger the three-grid mesh. For example, x 4 and z 5.5 give a size of 1.5 and the
        // two-grid mesh. Before any broadcast, size is 0.
        if (size <= 1)
        {
            oneGridBloodRenderer.enabled = true;
            oneGridBlood.transform.position = position;
        }

        else if (size <= 2)
        {
            twoGridBloodRenderer.enabled = true;
            twoGridBlood.transform.position = position;
        }

        else
        {
            threeGridBloodRenderer.enabled = true;
            threeGridBlood.transform.position = position;
        }
	}

    void OnDestroy()
    {
        if (oneGridBlood != null)
        {
            Destroy(oneGridBlood.gameObject);
        }

        if (twoGridBlood != null)
        {
            Destroy(twoGridBlood.gameObject);
        }

        if (threeGridBlood != null)
        {
            Destroy(threeGridBlood.gameObject);
        }
    }
}
