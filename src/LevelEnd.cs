/*
 * Detects the end of the level. It registers with the VisibleObjectsManager; when called back as
 * visible while the player is past its x, it raises the win event once, carrying the difficulty,
 * the scene, the stars picked up and the current attempt count. Stars are counted from
 * onPickUpStar events, and a death with a non-zero code deactivates it so no win follows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelEnd : MonoBehaviour, IVisualizable
{
    private bool inactive;
    private OnWin onWin;

    //IVisualizable
    public Vector2 TransformPosition
    {
        get
        {
            return transform.position;
        }
    }

    void OnEnable()
    {
        EventManager.onPickUpStar += OnPickUpStars;
        EventManager.onPlayerDeath += Stop;
    }

    void OnDisable()
    {
        EventManager.onPickUpStar -= OnPickUpStars;
        EventManager.onPlayerDeath -= Stop;
    }

    void Awake()
    {
        GlobalPrefs globalPref = GlobalPrefs.Instance;
        // The win record is built once in Awake, so the difficulty and scene are those in effect
        // when the level loaded.
        onWin = new OnWin
        {
            difficutly = globalPref.GlobalDifficult,
            stars = 0,
            sceneBuildIndex = SceneManager.GetActiveScene().buildIndex
        };
        onWin.sceneID = LevelsList.Instance.GetSceneID(onWin.sceneBuildIndex);

        AddToTheVisibleList();
    }

    public void AddToTheVisibleList()
    {
        GameObject go = GameObject.FindGameObjectWithTag("VisibleManager");
        VisibleObjectsManager visibleObjects = go.GetComponent<VisibleObjectsManager>(); 
        visibleObjects.Add(this);
    }

    /// <summary>
    /// Setting the inactive flag makes this fire at most once, however often it is called, and it
    /// is set even when a death or win blocked the event.
    /// </summary>
    public void ObjectIsVisible()
    {
        if (PlayerInfo.position.x > TransformPosition.x && !inactive)
        {
            if (!PlayerInfo.death && !PlayerInfo.win)
            {
                onWin.attmepts = AttemptCounter.Attempt;
                EventManager.OnPlayerWin(onWin);
            }
            inactive = true;
        }
    }

    public void ObjectIsInvisilbe()
    {
        
    }

    void Stop(int number)
    {
        if (number != 0)
        {
            inactive = true;
        }
    }

    void OnPickUpStars(Vector3 pos)
    {
        onWin.stars++;
    }
}
