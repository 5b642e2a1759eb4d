/*
 * Applies purchase flags from EventManager to the scene. The ad objects are switched on or off,
 * and level locks are changed and saved through the LockedLevels singleton. Ads start enabled in
 * Awake and are turned off only when a true flag arrives.
 */
using UnityEngine;

public class SetProduct : MonoBehaviour
{
    public GameObject adCollony;
    public GameObject adMob;
    public GameObject adCanvas;
    LockedLevels _lockedLevels;

    void OnEnable()
    {
        EventManager.onDisableAds += DisableAds;
        EventManager.onUnlockAllLevels += UnlockAllLevels;
        EventManager.onFullVersion += UnlockFullVersion;
        EventManager.onLoadLevelMenu += Save;
    }

    void OnDisable()
    {
        EventManager.onDisableAds -= DisableAds;
        EventManager.onUnlockAllLevels -= UnlockAllLevels;
        EventManager.onFullVersion -= UnlockFullVersion;
        EventManager.onLoadLevelMenu -= Save;
    }

    void Awake()
    {
        _lockedLevels = LockedLevels.Instance;
        DisableAds();
    }

    /// <summary>
    /// A false flag falls through to the parameterless overload, which switches every ad object on
    /// again.
    /// </summary>
    void DisableAds(bool disable)
    {
        if (disable) {
            if (adCollony.activeSelf) {
                adCollony.SetActive(false);
            }
            if (adMob.activeSelf) {
                adMob.SetActive(false);
            }
            if (adCanvas.activeSelf) {
                adCanvas.SetActive(false);
            }
        } else {
            DisableAds();
        }
    }
    /// <summary>
    /// Activates each of the three ad objects that is not already active; Awake calls it, so ads
    /// are on until a flag says otherwise.
    /// </summary>
    void DisableAds()
    {
        if (!adCollony.activeSelf) {
            adCollony.SetActive(true);
        }
        if (!adMob.activeSelf) {
            adMob.SetActive(true);
        }
        if (!adCanvas.activeSelf) {
            adCanvas.SetActive(true);
        }
    }

    /// <summary>
    /// Each branch saves right after changing the locks, so the result persists without waiting for
    /// the level-menu save.
    /// </summary>
    void UnlockAllLevels(bool unlock)
    {
        if (unlock) {
            _lockedLevels.UnlockAllLevels();
            _lockedLevels.Save();
        } else {
            _lockedLevels.LockBoughtLevels();
            _lockedLevels.Save();
        }
    }

    void UnlockFullVersion(bool unlock)
    {
        if (unlock) {
            _lockedLevels.UnlockFullVersion();
            _lockedLevels.Save();
        } else {
            _lockedLevels.LockFullVersion();
            _lockedLevels.Save();
        }
    }

    void Save()
    {
        _lockedLevels.Save();
    }
}
