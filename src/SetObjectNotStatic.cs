/*
 * Its only method, Awake, is empty, so attaching it does nothing.
 */
using UnityEngine;

public class SetObjectNotStatic : MonoBehaviour {

    void Awake () {
    }
}
