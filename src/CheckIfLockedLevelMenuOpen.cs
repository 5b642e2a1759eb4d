/*
 * Each frame, a Cancel press reopens the difficulty menu only while the locked-level menu flag is
 * set and the ad purchase panel flag is not.
 */
using UnityEngine;

public class CheckIfLockedLevelMenuOpen : MonoBehaviour {

    void Update()
    {
        if(Input.GetButtonDown("Cancel") && !AdMobBannerManager.buyAdMobPanelOpen && ShowHideDifficultyMenu.lockedLevelMenuOpen)
        {
            EventManager.OnDifficultyMenu(true);
        }
    }
}
