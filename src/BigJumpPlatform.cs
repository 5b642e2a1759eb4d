/*
 * On Awake, tags the object BigJump and makes its 2D collider a trigger.
 */
using UnityEngine;

public class BigJumpPlatform : MonoBehaviour
{
    void Awake()
    {
        gameObject.tag = "BigJump";
        transform.GetComponent<Collider2D>().isTrigger = true;
    }
}
