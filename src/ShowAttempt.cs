/*
 * Shows AttemptCounter.Attempt plus one in this object's Text at Start, so a stored 0 shows 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowAttempt : MonoBehaviour
{
    // fields
    // Properties
    //delegates
    //main class metods
    private void Start()
    {
        Text toPrint = GetComponent<Text>();
        int attempt = AttemptCounter.Attempt;
        attempt++;
        toPrint.text = attempt.ToString();
    }
}
