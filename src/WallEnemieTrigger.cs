/*
 * Slides a wall vertically when triggered. Awake turns startPos and endPos from offsets into world
 * heights, places the wall at the start and disables the optional collider. StartDeathAction
 * enables the collider, plays a sound and eases the wall to the end height.
 */
using UnityEngine;
using System.Collections;

public class WallEnemieTrigger : MonoBehaviour, IEnemy {

    public Transform wall;
    public BoxCollider2D wallCollider;
    public float endPos;
    public float startPos;
    private SoundPlayerSimple soundPlayer;
    public Tweener.EaseType ease = Tweener.EaseType.EaseOutBounce;
    public float time = 0.5f;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake()
    {
        Position = Vector3.zero;
        // The two offsets chain: with a wall at y 2, startPos −1 and endPos 3, the start becomes 1
        // and the end becomes 4.
        startPos += wall.position.y;
        endPos += startPos;
        // The two-argument Vector3 sets z to 0.
        wall.position = new Vector3(wall.position.x,startPos);
        if (wallCollider != null)
        {
            wallCollider.enabled = false;
        }
        soundPlayer = GetComponent<SoundPlayerSimple>();
    }

    public void StartDeathAction()
    {
        if (wallCollider != null)
        {
            wallCollider.enabled = true;
        }
        StartCoroutine(OpenWall_Coroutine());
    }

    public int DeathNumber()
    {
        return 0;
    }

    private IEnumerator OpenWall_Coroutine()
    {
        soundPlayer.PlaySound();
        float lerpTime = 0;
        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;
            float percentage = lerpTime / time;
            percentage = Tweener.Interpolation(percentage, ease);
            Vector3 pos = wall.position;
            // LerpUnclamped lets a bouncing ease overshoot. There is no snap after the loop, so
            // the wall stays wherever the last frame put it.
            pos.y = Mathf.LerpUnclamped(startPos, endPos, percentage);
            wall.position = pos;
            yield return null;
        }
    }
}
