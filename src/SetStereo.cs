/*
 * Declares an empty component with nothing in its body.
 */
using UnityEngine;

public class SetStereo : MonoBehaviour {
}
