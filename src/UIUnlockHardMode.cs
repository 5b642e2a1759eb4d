/*
 * Stays active only if hard mode was unlocked and not every level is unlocked.
 */
using UnityEngine;

public class UIUnlockHardMode : MonoBehaviour {
    private void Start() {
        if (!WinManager.hardUnlocked || LockedLevels.Instance.AllLevelsUnlocked) {
            gameObject.SetActive(false);
        }
    }
}
