/*
 * Counts deaths that have a non-zero code. Once a count drawn in Awake is reached, it clears the
 * static quickReload flag and destroys itself. A menu load or scene change also destroys it and
 * leaves the flag unchanged.
 */
using UnityEngine;

public class DeathCounter : MonoBehaviour {
    
	private int death;
	public int minDeaths = 1;
	public int maxDeaths = 4;
    private int randomDeaths;

    public static bool quickReload;
    
	void Awake ()
    {
        quickReload = true;
        // Random.Range with ints excludes the upper bound, so 1 and 4 give 1, 2 or 3 deaths.
        randomDeaths = Random.Range(minDeaths, maxDeaths);
	}

    void OnEnable()
    {
        //Count the deaths
        EventManager.onPlayerDeath += Count;
        EventManager.onLoadLevelMenu += DestroyThisObject;
        EventManager.onChangeScene += DestroyThisObject;
    }

    void OnDisable()
    {
        //Count the deaths
        EventManager.onPlayerDeath -= Count;
        EventManager.onLoadLevelMenu -= DestroyThisObject;
        EventManager.onChangeScene -= DestroyThisObject;
    }

    void Count (int number)
    {
        if (number != 0)
        {
            death++;
            if (death >= randomDeaths)
            {
                quickReload = false;
                DestroyThisObject();
            }
        }
    }

    void DestroyThisObject()
    {
        Destroy(gameObject);
    }
}
