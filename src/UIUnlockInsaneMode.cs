/*
 * Stays active only if insane mode was unlocked and not every level is unlocked.
 */
using UnityEngine;

public class UIUnlockInsaneMode : MonoBehaviour {
    private void Start() {
        if (!WinManager.insaneUnlocked || LockedLevels.Instance.AllLevelsUnlocked) {
            gameObject.SetActive(false);
        }
    }
}
