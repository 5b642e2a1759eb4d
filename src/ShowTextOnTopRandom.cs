/*
 * Each time it is enabled, randomly shows either tomOnTop or norlenorOnTop and hides the other.
 */
using UnityEngine;

public class ShowTextOnTopRandom : MonoBehaviour
{
    // fields
    // Properties
    public GameObject tomOnTop;
    public GameObject norlenorOnTop;
    //delegates
    //main class methods
    private void OnEnable()
    {
        // The float draw is truncated, so draws in [1,6) give 1–5 and show tomOnTop; 6 and above
        // show norlenorOnTop.
        int randomNumber = (int)Random.Range(1f, 10f);

        if (randomNumber > 5)
        {
            tomOnTop.SetActive(false);
            norlenorOnTop.SetActive(true);
        }
        else
        {
            tomOnTop.SetActive(true);
            norlenorOnTop.SetActive(false);
        }
    }
}
