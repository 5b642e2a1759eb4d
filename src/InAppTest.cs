/*
 * Empty MonoBehaviour with no fields or behaviour; attaching it does nothing.
 */
using UnityEngine;

public class InAppTest : MonoBehaviour
{
}
