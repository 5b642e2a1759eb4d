/*
 * Activates enemy objects from GlobalPrefs.GlobalDifficult: 2 enables the hard enemy, 3 enables
 * the hard and insane enemies, and 1 or any other value leaves both off.
 */
using UnityEngine;

public class LevelDifficultUI : MonoBehaviour {
    public GameObject enemyHard;
    public GameObject enemyInsane;

    private void Awake() {
        GlobalPrefs prefs = GlobalPrefs.Instance;

        switch (prefs.GlobalDifficult) {
            case 1:
                enemyHard.SetActive(false);
                enemyInsane.SetActive(false);
                break;

            case 2:
                enemyHard.SetActive(true);
                enemyInsane.SetActive(false);
                break;

            case 3:
                enemyHard.SetActive(true);
                enemyInsane.SetActive(true);
                break;

            // Unknown difficulty values fall back to the same state as 1.
            default:
                enemyHard.SetActive(false);
                enemyInsane.SetActive(false);
                break;
        }
    }
}
