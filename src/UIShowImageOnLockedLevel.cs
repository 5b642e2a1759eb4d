/*
 * Stays active only after a new level unlock on difficulty 1, while not all levels are unlocked.
 */
using UnityEngine;

public class UIShowImageOnLockedLevel : MonoBehaviour {
    private void Awake() {
        if (!WinManager.newLevelUnlocked || WinManager.difficulty != 1 || LockedLevels.Instance.AllLevelsUnlocked) {
            gameObject.SetActive(false);
        }
    }
}
