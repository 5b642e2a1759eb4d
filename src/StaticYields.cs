/*
 * Awake builds shared wait objects for common delays and exposes them through static fields, so
 * coroutines can yield them repeatedly without allocating new ones. The fields stay null until
 * some instance's Awake runs, and each further instance replaces them.
 */
using UnityEngine;

public class StaticYields : MonoBehaviour {

    public static WaitForSeconds WaitForHalfSecond;
    public static WaitForSeconds WaitForSedcond;
    public static WaitForSeconds WaitForTwoSeconds;
    public static WaitForSeconds WaitForThreeSeconds;
    public static WaitForSeconds WaitForFourSeconds;
    public static WaitForSeconds WaitForFiveSeconds;
    public static WaitForEndOfFrame WaitForEndOfFrane;

    void Awake()
    {
        WaitForHalfSecond = new WaitForSeconds(0.5f);
        WaitForSedcond = new WaitForSeconds(1.0f);
        WaitForTwoSeconds = new WaitForSeconds(2.0f);
        WaitForThreeSeconds = new WaitForSeconds(3.0f);
        WaitForFourSeconds = new WaitForSeconds(4.0f);
        WaitForFiveSeconds = new WaitForSeconds(5.0f);
        WaitForEndOfFrane = new WaitForEndOfFrame();
    }
}
