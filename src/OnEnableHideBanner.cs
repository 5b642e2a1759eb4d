/*
 * Declares OnEnable and OnDisable with empty bodies, so toggling this component has no effect.
 */
using UnityEngine;

public class OnEnableHideBanner : MonoBehaviour
{

    void OnEnable()
    {
    }	

    void OnDisable()
    {
        
    }
}
