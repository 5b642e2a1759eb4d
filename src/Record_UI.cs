/*
 * Draws a level progress bar. A marker follows the player's x position as a fraction of the level
 * end point's x. A bar shows the saved record distance for the current difficulty and grows while
 * the player is past it. A record above 99 switches to the full-bar mesh and hides the progress
 * bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Record_UI : MonoBehaviour
{
    // fields
    // Properties
    public Transform progress;
    public Transform currentPos;

    public MeshFilter backgroundBar;
    public Mesh backgroundBarFull;

    private Transform levelEnd;
    private int recordDistance; // this is record ( % of possible distance on current board
    public bool full;

    private void Awake()
    {
        GameObject endPoint = GameObject.FindWithTag("LevelEndPoint");
        // With no tagged end point, a new empty object at the origin is used.
        levelEnd = endPoint != null ? endPoint.transform : new GameObject("LevelEndPoint").transform;

        int buildIndex = SceneManager.GetActiveScene().buildIndex;
        GlobalPrefs globalPrefs = GlobalPrefs.Instance;
        LevelPrefs levelPrefs = new LevelPrefs(buildIndex, globalPrefs.GlobalDifficult);

        recordDistance = levelPrefs.RecordDistance;
        if (recordDistance > 99)
        {
            full = true;
            backgroundBar.mesh = backgroundBarFull;
            progress.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        if (!full)
        {
            Vector3 v = progress.localScale;
            // The record is a percent, so 45 becomes an x scale of 0.45.
            v.x = recordDistance * .01f;
            progress.localScale = v;
        }
    }

    private void Update()
    {
        // E.g. player x 50 with end x 200 gives 0.25; values above 1 are capped here.
        float percentage = PlayerInfo.position.x / levelEnd.position.x;
        if (percentage > 1)
        {
            percentage = 1;
        }

        Vector3 helpVector3 = currentPos.localPosition;
        // Mathf.Lerp clamps its t, so the marker stays between 0 and 6.6.
        helpVector3.x = Mathf.Lerp(0, 6.6f, percentage);
        currentPos.localPosition = helpVector3;

        // Only widens the bar beyond the saved record; nothing is saved here.
        if (percentage > recordDistance * .01f && !full)
        {
            Vector3 v = progress.localScale;
            v.x = percentage;
            progress.localScale = v;
        }
    }
}
