/*
 * Component with an empty OnEnable; enabling it has no effect.
 */
using UnityEngine;

public class FireOnEndMenuPopUp : MonoBehaviour {
    private void OnEnable() {
    }
}
