/*
 * On every enable, broadcasts displayBanner through EventManager to the listening banner managers.
 */
using UnityEngine;

public class ShowHideAdMobBanner : MonoBehaviour
{
    public bool displayBanner;
    void OnEnable () {
       EventManager.OnShowAdMobBanner(displayBanner);
    }

   
}
