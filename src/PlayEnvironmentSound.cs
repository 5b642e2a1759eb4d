/*
 * Adds no behaviour of its own; RequireComponent makes Unity add a Set3DSounds component alongside
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(Set3DSounds))]
public class PlayEnvironmentSound : MonoBehaviour
{
}
