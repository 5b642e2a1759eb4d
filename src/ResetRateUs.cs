using UnityEngine;

// to handle, if the game is closed during the "rate us" banner
public class ResetRateUs : MonoBehaviour
{
    // fields
    // Properties
    //delegates
    //main class metods

    private void Start()
    {
        string checkRateUs = PlayerPrefs.GetString("rate", "not");
        if (checkRateUs == "later")
        {
            PlayerPrefs.SetString("rate", "not");
            PlayerPrefs.Save();
        }
    }
}
