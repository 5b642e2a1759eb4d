/*
 * Moves this object along with the player, then on its own to the right. Start waits two frames
 * and keeps the object one unit above the player until the player passes x = 1. After that it
 * advances by speed units per second until PlayerInfo.win is set, jumping back to x = 0 after
 * crossing 160.
 */
using UnityEngine;
using System.Collections;

public class PlayerMoveDebug : MonoBehaviour {
    public float speed = 15;
    private float moveRightValue;
    private Vector3 currentPosition;
    private Transform thisTransform;

    public Transform player;
    private WaitForEndOfFrame _waitForEndOfFrame;

    /// <summary>
    /// Hides Component.transform with a lazily cached reference.
    /// </summary>
    public Transform transform
    {
        get
        {
            if (thisTransform == null)
            {
                thisTransform = base.transform;
            }
            return thisTransform;
        }
    }

	IEnumerator Start () {
        _waitForEndOfFrame = new WaitForEndOfFrame();
        yield return null; yield return null;

        this.transform.position = player.position;
        while(player.position.x < 1f)
        {
            this.transform.position = new Vector3(player.position.x, player.position.y + 1f);
            yield return _waitForEndOfFrame;
        }
        
        currentPosition = this.transform.position;
        while (!PlayerInfo.win)
        {
            moveRightValue = speed * Time.deltaTime;
            currentPosition.x += moveRightValue;
            this.transform.position = currentPosition;
            // At speed 15 and 60 frames per second each step adds 0.25, so the wrap comes about
            // 10.6 seconds into the run.
            if(this.transform.position.x > 160)
            {
                currentPosition.x = 0;
            }
            yield return _waitForEndOfFrame;
        }
    }
}
