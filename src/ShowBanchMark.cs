/*
 * Button hooks that show the benchmark object, destroy the main benchmark object, and reactivate
 * the main object each time this component is enabled.
 */
using UnityEngine;

public class ShowBanchMark : MonoBehaviour
{
    public GameObject benchMark;
    public GameObject benchMarkMain;

    public void ShowBenchMark()
    {
        benchMark.SetActive(true);
    }

    public void DisableBenchMark()
    {
        Destroy(benchMarkMain);
    }

    public void OnEnable()
    {
        benchMarkMain.SetActive(true);
    }
}
