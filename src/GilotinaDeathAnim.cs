/*
 * Shows two sliced halves of the player at the player's position and positions them on the
 * following frame. From then on the back half stays put while, every frame, the front half turns 2
 * degrees about the z axis around a point half a unit below the starting position. It is then
 * moved back onto the player.
 */
using UnityEngine;
using System.Collections;

public class GilotinaDeathAnim : MonoBehaviour, IDeath
{
    public GameObject slicedPlayerBack;
    public GameObject slicedPlayerFront;
    private Vector3 gilotinaPosition;

    private void Awake()
    {
        slicedPlayerBack.SetActive(false);
        slicedPlayerFront.SetActive(false);
    }

    public void PlayAnimation()
    {
        slicedPlayerBack.transform.position = PlayerInfo.position;
        slicedPlayerFront.transform.position = PlayerInfo.position;
        StartCoroutine(Anim_Coroutine());
    }

    private void OnEnemyPosition(Vector3 position)
    {

    }

    IEnumerator Anim_Coroutine()
    {
        slicedPlayerBack.SetActive(true);
        slicedPlayerFront.SetActive(true);
        yield return null;

        transform.position = PlayerInfo.position;

        // The pivot's x and y are taken once at the start, so the pivot does not follow the player
        // afterwards.
        float posY = PlayerInfo.position.y - .5f;
        Vector3 rotateJointFront = new Vector3(PlayerInfo.position.x, PlayerInfo.position.y - .5f);
        slicedPlayerBack.transform.position = transform.position;
        while (true)
        {
            rotateJointFront.y = posY;
            // The turn is per frame, not per second: at 60 fps it is 120 degrees a second.
            slicedPlayerFront.transform.RotateAround(rotateJointFront, new Vector3(0, 0, 1), -2);
            // Resetting the position undoes the movement RotateAround caused, so only the
            // accumulated tilt remains.
            slicedPlayerFront.transform.position = PlayerInfo.position;
            yield return null;
        }
    }

    IEnumerator MoveBackToGround_Coroutine()
    {
        while (true)
        {
            // Scaled by deltaTime, this spins the front half at 200 degrees a second on every
            // axis.
            float rotationSpeed = 200 * Time.deltaTime;
            rotationSpeed = -rotationSpeed;
            slicedPlayerFront.transform.Rotate(new Vector3(rotationSpeed, rotationSpeed, rotationSpeed));
            yield return null;
        }
    }
}
