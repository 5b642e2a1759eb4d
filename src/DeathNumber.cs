/*
 * Holds a death number for this object, set in the Inspector.
 */
using UnityEngine;

public class DeathNumber : MonoBehaviour {

    public int deathNumber;
}
