using UnityEngine;

public class QuitApplication : MonoBehaviour
{
    // fields
    // Properties
    //delegates
    //main class metods

    public void Quit()
    {
        Application.Quit();
    }
}
