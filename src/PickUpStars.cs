/*
 * When this object's trigger touches a Star-tagged collider, raises the star pickup event with the
 * star's position, unless the player has died or won.
 */
using UnityEngine;

public class PickUpStars : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Star") && !PlayerInfo.death && !PlayerInfo.win)
        {
            EventManager.OnPickUpStar(other.transform.position);
        }
    }
}
