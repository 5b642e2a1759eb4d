/*
 * Its OnEnable has an empty body, so enabling this component has no effect.
 */
using UnityEngine;

public class CharboostManager : MonoBehaviour {

    void OnEnable()
    {
    }
}
