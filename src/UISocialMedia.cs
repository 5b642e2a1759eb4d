/*
 * Button handlers that open social media pages in the browser or hand a share message or prefilled
 * email to the share utility. None of them send analytics events.
 */
using UnityEngine;

public class UISocialMedia : MonoBehaviour
{
    // fields
    // Properties
    //delegates
    //main class methods

    public void OpenFacebookWebPage()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    public void OpenTwiterWebPage()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    public void ShareGame()
    {
        UM_ShareUtility.ShareMedia("Save Dash", "Check this game.");
    }

    public void EmailUs()
    {
        UM_ShareUtility.SendMail("Save Dash", "Hello, ", "dash@examplestudio.example");
    }
}
