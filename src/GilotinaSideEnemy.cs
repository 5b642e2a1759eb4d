/*
 * Swings a blade joint through half a turn as the player approaches, paced by the player's own
 * speed. StartDeathAction enables the killing collider and starts three coroutines. Two of them
 * endlessly sample the player's x at different points in the frame. The rotation coroutine reads
 * their difference as one frame's travel.
 */
using UnityEngine;
using System.Collections;

public class GilotinaSideEnemy : MonoBehaviour, IEnemy {

    public GameObject gilotinaCollider;
    public Transform gilotinaJoint;
    private float oldPos;
    private float currentPos;
    public int deathNumber = 5;

    public Vector3 Position
    {
        get;
        set;
    }

    public WaitForEndOfFrame WaitForEndOfFrame
    {
        get;
        set;
    }

    void Awake()
    {
        // Position is read from the joint, so the approach test uses the blade's pivot rather than
        // this object.
        Position = gilotinaJoint.position;
        WaitForEndOfFrame = new WaitForEndOfFrame();
        gilotinaCollider.SetActive(false);
    }

    public void StartDeathAction()
    {
        StartCoroutine(GetCurrentPos());
        StartCoroutine(GetOldPos());
        StartCoroutine(RotateGilotina_Coroutine());
        gilotinaCollider.SetActive(true);
    }

    public int DeathNumber()
    {
        return deathNumber;
    }

    private IEnumerator RotateGilotina_Coroutine()
    {
        yield return WaitForEndOfFrame;
        float startPositionX = PlayerInfo.position.x;
        float endPositionX = gilotinaJoint.position.x;
        float distance = endPositionX - startPositionX;
        float angle = 0;
        while (PlayerInfo.position.x < Position.x)
        {
            float lastTraveledDistance = currentPos - oldPos;
            // The angle is 180·step/distance, so the joint turns about 180° over the whole
            // approach; for example, with distance 5 and a step of 0.1, count is 50 and each frame
            // turns 3.6°. A step of 0 gives 0°.
            float count = distance / lastTraveledDistance;
            angle = 180 / count;
            // Rotation happens only at timeScale exactly 1, so pausing or slowing time freezes the
            // blade.
            if (Time.timeScale == 1)
            {
                gilotinaJoint.RotateAround(gilotinaJoint.position, new Vector3(180, 0, 0), angle);
            }
            yield return WaitForEndOfFrame;
        }
        // After the player passes the joint, it keeps spinning at the last angle until the player
        // is 10 units further on.
        while (PlayerInfo.position.x < Position.x + 10)
        {
            if (Time.timeScale == 1)
            {
                gilotinaJoint.RotateAround(gilotinaJoint.position, new Vector3(180, 0, 0), angle);
            }
            yield return null;
        }

    }

    private IEnumerator GetOldPos()
    {
        // Both samplers loop for the object's lifetime. This one resumes right after Update, while
        // the other resumes at end of frame.
        while (true)
        {
            oldPos = PlayerInfo.position.x;
            yield return null;
        }
    }

    private IEnumerator GetCurrentPos()
    {
        while (true)
        {
            currentPos = PlayerInfo.position.x;
            yield return WaitForEndOfFrame;
        }
    }

}
