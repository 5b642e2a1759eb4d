/*
 * Refills four text labels from GlobalPrefs totals each time the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStatistics : MonoBehaviour {

    public Text _jumps;
    public Text _deaths;
    public Text _time;
    public Text _distance;

    private GlobalPrefs _globalPrefs;

    void OnEnable () {
        _globalPrefs = GlobalPrefs.Instance;

        _jumps.text = _globalPrefs.Jumps.ToString();
        _deaths.text = _globalPrefs.Deaths.ToString();

        // Divided by 1000 and shown with two decimals, e.g. 12345 becomes "12.35 km".
        float value = _globalPrefs.TotalDistance / 1000.0f;
        _distance.text = string.Format("{0:0.00} km", value);

        // Truncated to whole seconds and formatted by TimeSpan, e.g. 3725.9 becomes 01:02:05.
        System.TimeSpan t = System.TimeSpan.FromSeconds((int)_globalPrefs.GameTime);
        _time.text = string.Format("{0}", t);
    }
}
